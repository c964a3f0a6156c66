/*
 * Base for groups where editing one element changes other properties in the same group. Its
 * defaults are GetDuplicateGroup returning null, IsNeedSet returning false and SaveElements doing
 * nothing, so such behaviour exists only where a subclass overrides these.
 */
using PPGLIB_CLI;

namespace Manage_PropertyList
{
    /// <summary>
    /// 再編集が必要なプロパティグループの共通クラス
    /// ユーザーが設定するPropertyElementの編集が
    /// 同一クラス内の別のPropertyに対して影響を及ぼす場合に使用
    /// （例：convertloginを変更したらreadconvertlogin部分を編集する前のものに戻す）
    /// </summary>
    public class PropertyElementGroup_Advanced : PropertyElementGroup
    {
        public PropertyElementGroup_Advanced()
            : base()
        {
        }

        /// <summary>
        /// 同じ種類のPropertyElementGroup_Advancedを生成して返すメソッド
        /// </summary>
        /// <returns></returns>
        public virtual PropertyElementGroup GetDuplicateGroup()
        {
            // Null signals that no duplicate group is available.
            return null;
        }

        /// <summary>
        /// 自分自身がリセットを必要とするかどうか
        /// </summary>
        /// <returns></returns>
        public virtual bool IsNeedSet()
        {
            // False by default, meaning no reset is requested.
            return false;
        }

        /// <summary>
        /// 対象指定されたオブジェクトがprotectedではないかどうか
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected virtual bool IsNeedSet(ObjDefine obj)
        {
            return false;
        }

        public virtual void SaveElements()
        {
        }
    }
}
