/*
 * Keeps static, process-wide dialog state that callers read through getters, plus an OperEntry
 * record holding name, description and id strings.
 */
namespace Dialog
{
	public class ROBIN_OPER_DIALOG
	{
		public enum DIALOG_TYPE
		{
			UNKNOWN = 0,
			FORMULA = 1,
			PROPERTIES = 2,
			TAG_DATABASE = 3,
			DATA_EDITOR = 4
		};

		private static DIALOG_TYPE oper_dialog_type = DIALOG_TYPE.UNKNOWN;
		private static bool input_program = false;

		static public DIALOG_TYPE GetOpenPPLOperDialogType()
		{
			return oper_dialog_type;
		}


		static public bool UserOperDialogType()
		{
			return input_program;
		}


		static public void ToggleInputProgram()
		{
			// This flips the value rather than setting it, so two calls restore the previous
			// value, which UserOperDialogType then reports.
			input_program = !input_program;
		}
	}


	public class OperEntry
	{
		public string oper_name { get; set; }
		public string desc_str { get; set; }
		public string id_str { get; set; }
	}
}
