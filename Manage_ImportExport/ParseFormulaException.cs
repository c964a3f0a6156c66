using System;
using PPGLIB_Managed;

namespace Manage_ImportExport
{
    /// <summary>
    /// A math formula that UIMathTextBox.ParseFormulaForImport cannot read: Message says what is
    /// wrong, at which character of the formula.
    /// </summary>
    public class ParseFormulaException : Exception
    {
        private readonly string _formula;
        private readonly int _position;
        //データ型が合わないタグ (0: タグのエラーではない)
        private readonly short _tagID;

        internal ParseFormulaException(string message, string formula, int position, short tagID = 0)
            : base(message)
        {
            _formula = formula;
            _position = position;
            _tagID = tagID;
        }

        //エラーの文 (タグのデータ型の名前を入れる)
        public string GetErrorMessage(ManagedLibrary manageLIB)
        {
            string message = Message;
            if (_tagID > 0)
                message = message.TrimEnd('.') + " (" + manageLIB.GetTagDataTypeName(manageLIB.GetTagDataTypeFromID(_tagID)) + ").";
            return "Formula \"" + _formula + "\", character " + (_position + 1).ToString() + ": " + message;
        }
    }
}
