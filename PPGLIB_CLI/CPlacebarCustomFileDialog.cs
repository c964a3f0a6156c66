/*
 * Wraps an OpenFileDialog so a caller can pick one file and get its path back as a plain string.
 * Both constructors go through Init. The MODE overload turns a mode into a subfolder of appPath, a
 * filter and a title, then hands those to the folder, filter and title form of Init. ShowDialog
 * returns the chosen FileName. Disposal, whether through Dispose or the finalizer, ends in Reset,
 * which runs only while IsReset is false. The class also holds a registry key, a native key handle
 * and the path of the common dialog places-bar policy key.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PPGLIB_CLI
{
    public partial class CPlacebarCustomFileDialog : IDisposable
    {
        /// <summary>
        /// READ and SOUND have the same values as USERGRAPHIC and USERSOUND, so a switch on the
        /// mode treats each alias exactly like its partner.
        /// </summary>
        public enum MODE
        {
            USERGRAPHIC,
            USEROBJECT,
            USERSOUND,
            READ = USERGRAPHIC,
            SOUND = USERSOUND,
        };
        
        private RegistryKey _subKey;
        private IntPtr _overriddenKey;
        private bool IsReset = false;
        private OpenFileDialog _openFileDialog;

        private string Key_PlaceBar
        {
            get { return @"Software\Microsoft\Windows\CurrentVersion\Policies\ComDlg32\PlacesBar"; }
        }

        public CPlacebarCustomFileDialog(string folderPath, string filterString, string title)
        {
            Init(folderPath, filterString, title);
        }
        public CPlacebarCustomFileDialog(MODE mode, string appPath)
        {
            Init(mode, appPath);
        }
        ~CPlacebarCustomFileDialog()
        {
            Dispose(false);
        }
        /// <summary>
        /// Blocks until the dialog closes. Any result other than OK, Cancel included, gives an
        /// empty string rather than null, so callers should test for zero length.
        /// </summary>
        public string ShowDialog()
        {
            DialogResult eDialogResult = _openFileDialog.ShowDialog();
            if (eDialogResult == DialogResult.OK)
                return _openFileDialog.FileName;
            else
                return "";
        }
        public void SetInitFolder(string folderPath)
        {
            _openFileDialog.InitialDirectory = folderPath;
        }
        /// <summary>
        /// Each mode picks a folder under appPath and a filter. For example, appPath C:\App with
        /// USEROBJECT gives C:\App\User Object and a four-entry filter whose last entry combines
        /// all three extensions. Only USERSOUND sets a title; the other modes pass an empty one. An
        /// undefined enum value reaches default and returns without calling the three-argument
        /// Init.
        /// </summary>
        void Init(MODE mode, String appPath)
        {
            String InitDir = "";
            String Filter = "";
            String Title = "";

            switch (mode)
            {
                case MODE.USERGRAPHIC:
                    InitDir = Path.Combine(appPath, "User Graphic");
                    Filter = "Bitmap files (*.bmp)|*.BMP|Image Files|*.BMP";
                    break;
                case MODE.USEROBJECT:
                    InitDir = Path.Combine(appPath, "User Object");
                    Filter = "Bitmap files (*.bmp)|*.BMP|Windows Metafiles (*.wmf)|*.WMF|Microsoft Enhanced Metafiles (*.emf)|*.EMF|Image Files|*.BMP;*.WMF;*.EMF";
                    break;
                case MODE.USERSOUND:
                    InitDir = Path.Combine(appPath, "User Sound");
                    Filter = "Sound Files (*.wav)|*.wav";
                    Title = "Sound File";
                    break;
                default:
                    return;
            }
            Init(InitDir, Filter, Title);
        }
        private void ResetOnFinalize()
        {
            if (IsReset == false)
                Reset();
        }
        /// <summary>
        /// Both branches end in the same IsReset-guarded Reset, so explicit disposal and
        /// finalization share one cleanup step.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Free managed objects.
                if (IsReset == false)
                    Reset();
            }
            else
            {
                ResetOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit dispose stops the finalizer from running
            // the cleanup a second time.
            GC.SuppressFinalize(this);
        }
    }
}
