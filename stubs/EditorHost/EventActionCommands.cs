using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Manage_EventManager;
using PPGLIB_Managed;

namespace EditorHost
{
    // Events > Event action: Screen Capture...: the editor's event dialog for a screen-capture
    // action, over the events of the project database.
    public partial class MainWindow
    {
        partial void AddEventActionCommands(ToolStripMenuItem menu)
        {
            menu.DropDownItems.Add("Event action: &Screen Capture...", null, (s, e) => EditScreenCaptureAction());
        }

        private void EditScreenCaptureAction()
        {
            using (ManagedLibrary lib = new ManagedLibrary())
            {
                lib.Init(Handle, false);
                Dictionary<int, EventInfo> eventDict = EventManage.LoadEventDictonary(lib.ConnectionString);
                if (eventDict == null)
                {
                    lib.ErrorMessageBox_OK("The events of the project database cannot be read.");
                    return;
                }
                using (ScreenCaptureActionDialog dialog = new ScreenCaptureActionDialog(lib, eventDict))
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _statusText.Text = "Event " + dialog.SavedAlarmID + " saved in " + lib.EA_mdbPath;
                }
            }
        }
    }

    // Picks an event with a screen-capture action (or a new event), shows the action in
    // UIEventAction_ScreenCapture and, on OK, saves the event back into the project database.
    class ScreenCaptureActionDialog : Form
    {
        // A screen-capture action of an event, or (ActionIndex -1) a new event with one.
        private class ActionEntry
        {
            public int AlarmID;
            public int ActionIndex;
            public string Text;
            public override string ToString() { return Text; }
        }

        private readonly ManagedLibrary _manageLIB;
        private readonly Dictionary<int, EventInfo> _eventDict;
        private readonly ComboBox _events = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(60, 10), Width = 450, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
        private readonly Panel _mainPanel = new Panel { Location = new Point(6, 40), Size = new Size(505, 215) };
        private UIEventAction _actionPanel;

        public int SavedAlarmID { get; private set; }

        public ScreenCaptureActionDialog(ManagedLibrary lib, Dictionary<int, EventInfo> eventDict)
        {
            _manageLIB = lib;
            _eventDict = eventDict;
            _manageLIB.Win32Window = this;

            Text = "Event Action - " + EventActionInfo_ScreenCapture.TypeString;
            Font = ManagedLibrary.SetLanguageCulture_Direct();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 300);

            AnchorStyles bottomRight = AnchorStyles.Bottom | AnchorStyles.Right;
            Button ok = new Button { Text = "OK", Location = new Point(340, 265), Size = new Size(80, 25), Anchor = bottomRight };
            Button cancel = new Button { Text = "Cancel", Location = new Point(430, 265), Size = new Size(80, 25), Anchor = bottomRight, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => SaveAction();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(new Label { Text = "Event:", Location = new Point(10, 13), AutoSize = true });
            Controls.Add(_events);
            Controls.Add(_mainPanel);
            Controls.Add(ok);
            Controls.Add(cancel);

            foreach (EventInfo eventInfo in _eventDict.Values.OrderBy(info => info.AlarmID))
            {
                for (int i = 0; i < eventInfo.ActionCount; i++)
                {
                    if (eventInfo.GetActionInfo(i) is EventActionInfo_ScreenCapture)
                        _events.Items.Add(new ActionEntry { AlarmID = eventInfo.AlarmID, ActionIndex = i, Text = eventInfo.AlarmID + ": " + eventInfo.EventName + " - Action " + (i + 1) });
                }
            }
            int freeID = Enumerable.Range(1, 999).FirstOrDefault(id => !_eventDict.ContainsKey(id));
            if (freeID > 0)
                _events.Items.Add(new ActionEntry { AlarmID = freeID, ActionIndex = -1, Text = "New event " + freeID });
            _events.SelectedIndexChanged += (s, e) => LoadAction();
            if (_events.Items.Count > 0)
                _events.SelectedIndex = 0;
        }

        // A new panel for the chosen action: loaded with the action, or with the defaults for a new event.
        private void LoadAction()
        {
            ActionEntry entry = (ActionEntry)_events.SelectedItem;
            if (_actionPanel != null)
                _actionPanel.Dispose();
            _actionPanel = new UIEventAction_ScreenCapture();
            // the dialog takes the panel's size (the panel scales to the dialog's font)
            _actionPanel.SizeChanged += (s, e) => FitToPanel();
            _mainPanel.Controls.Add(_actionPanel);
            FitToPanel();
            if (entry.ActionIndex < 0)
                _actionPanel.LoadProperty(_manageLIB);
            else
                _actionPanel.LoadProperty(_manageLIB, _eventDict[entry.AlarmID].GetActionInfo(entry.ActionIndex));
        }

        private void FitToPanel()
        {
            _mainPanel.Size = _actionPanel.Size;
            ClientSize = new Size(_mainPanel.Right + 6, _mainPanel.Bottom + 45);
        }

        private void SaveAction()
        {
            if (_actionPanel == null)
                return;
            if (!_actionPanel.VerifyProperty())
            {
                _actionPanel.SetErrorControlFocus();
                return;
            }
            ActionEntry entry = (ActionEntry)_events.SelectedItem;
            EventActionInfo actionInfo = _actionPanel.SaveProperty();
            actionInfo.AlarmID = entry.AlarmID;

            // The event with the edited action in the place of the old one (a new event: only it).
            EventInfo eventInfo = new EventInfo { AlarmID = entry.AlarmID, EventName = EventActionInfo_ScreenCapture.TypeString };
            EventInfo oldInfo;
            if (_eventDict.TryGetValue(entry.AlarmID, out oldInfo))
            {
                eventInfo.EventName = oldInfo.EventName;
                eventInfo.ConditionInfo = oldInfo.ConditionInfo;
                for (int i = 0; i < oldInfo.ActionCount; i++)
                {
                    if (i == entry.ActionIndex)
                    {
                        actionInfo.ActionEnable = oldInfo.GetActionInfo(i).ActionEnable;
                        eventInfo.AddAction(actionInfo);
                    }
                    else
                        eventInfo.AddAction(oldInfo.GetActionInfo(i));
                }
            }
            else
                eventInfo.AddAction(actionInfo);

            Dictionary<int, EventInfo> eventDict = new Dictionary<int, EventInfo>(_eventDict);
            eventDict[entry.AlarmID] = eventInfo;
            try
            {
                EventManage.SaveEventDictonary(eventDict, _manageLIB.ConnectionString);
            }
            catch (Exception ex)
            {
                _manageLIB.ErrorMessageBox_OK(ex.Message);
                return;
            }
            SavedAlarmID = entry.AlarmID;
            DialogResult = DialogResult.OK;
        }
    }
}
