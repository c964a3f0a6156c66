using System.Text;
using System.Windows.Forms;

namespace PPGLIB_CLI
{
    //プロジェクト情報＆プロパティシートを取得するためにインスタンスを作成するコントロールから使用する
    //プロジェクトへの参照を保持するため必ず破棄する!(GCをあてにしない)
    public partial class CLILibrary
    {
        //キー型Syncで取り込み時使用する区切り文字
        static public char ExportLanguage_Key4Splitter = '|';

        //グループ型の複数で定義されているプロパティをいっぺんに処理するか
        static public bool ExportLanguage_MultiState_ValueTarget = true;
        //この言語をExcel比較対象にするか
        static public bool ExportLanguage_EnableKey4 = true;

        //SJIS  Encoding
        static public Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
    }
}
