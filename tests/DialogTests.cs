/*
 * Checks two pieces of static dialog state: the operator dialog type starts UNKNOWN and
 * ToggleInputProgram flips a flag, which the test flips back so later tests see it unchanged. It
 * also checks the stored default client size of the tag database window.
 */
using System.Drawing;
using Dialog;
using Xunit;

namespace Tests
{
    public class DialogTests
    {
        [Fact]
        public void OperatorDialogStateStartsUnknownAndTogglesInputProgram()
        {
            Assert.Equal(ROBIN_OPER_DIALOG.DIALOG_TYPE.UNKNOWN, ROBIN_OPER_DIALOG.GetOpenPPLOperDialogType());
            bool before = ROBIN_OPER_DIALOG.UserOperDialogType();
            ROBIN_OPER_DIALOG.ToggleInputProgram();
            Assert.NotEqual(before, ROBIN_OPER_DIALOG.UserOperDialogType());
            ROBIN_OPER_DIALOG.ToggleInputProgram();
            Assert.Equal(before, ROBIN_OPER_DIALOG.UserOperDialogType());
        }

        [Fact]
        public void TagDatabaseWindowSizeDefault()
        {
            Assert.Equal(new Size(884, 482), ManagedDialog.Properties.Settings.Default.TagDB_ClientSize);
        }
    }
}
