/*
 * Plain data record for one tag database entry, holding keyword, operation, parameter, alias,
 * comment and IO strings plus short-valued flags.
 */
namespace Dialog.Tag_Database
{
	public class INDUSTRIAL_LANG_ITEM
	{
		public string keyword_str { get; set; }
		public string keyword_type { get; set; }
		public string oper_name { get; set; }
		public string param_str { get; set; }
		public string desc_str { get; set; }
		public string alias_str { get; set; }
		public string comment_str { get; set; }
		public string io_sys_str { get; set; }
		public string io_board_str { get; set; }
		public string high_usage { get; set; }
		/// <summary>
		/// These flags are shorts rather than bools, so any value in the short range can be stored.
		/// </summary>
		public short filter_alias { get; set; }
		public short is_dummy_tag { get; set; }
		public short filter_comment { get; set; }
		public short folder_index { get; set; }
    }
}
