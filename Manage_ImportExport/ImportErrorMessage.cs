namespace Manage_ImportExport
{
    /// <summary>
    /// Texts of the import logs (ManagedLibrary.GetErrorMessage, with one argument): the same
    /// numbers the message and address-book imports load for these messages.
    /// </summary>
    enum ERROR_MESSAGE_1 : short
    {
        UNABLE_TO_ADD_BECAUSE_OF_INSUFFICIENT_DATA = 10529,
        DATA_RANGE_ERROR = 10534,
    }

    enum ERROR_MESSAGE_2 : short
    {
        IS_AN_ILLEGAL_STRING = 10606,
    }

    /// <summary>
    /// Errors of an import as a whole (ManagedLibrary.GetErrorNumber): the file cannot be read, the
    /// file holds no data.
    /// </summary>
    enum ERROR_NUMBER : ushort
    {
        NOT_SUPPORT_EXCEL_FILE = 514,
        INPUT_JUST_EXISTENCE_FILE = 505,
    }
}
