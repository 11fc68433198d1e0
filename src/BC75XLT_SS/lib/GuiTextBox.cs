/*
 * Binds a WinForms TextBox to a TextboxItem. SetToControl shows the item's text and caps typed
 * input at the item's width; on Validating, trailing spaces are trimmed, the text is checked by
 * the item and, when the owner's name tag asks for it, by the node's CheckDuplicationNameTag
 * before FromGui stores it.
 */
using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    /// <summary>
    /// TextBoxコントローラ
    /// </summary>
    internal class GuiTextBox
    {
        protected TextBox       control;
        /// <summary>
        /// Declared as ItemClass although the constructor only accepts a TextboxItem.
        /// </summary>
        protected ItemClass     item;

        /// <param name="control"></param>
        /// <param name="item"></param>
        public GuiTextBox( TextBox control, TextboxItem item )
        {
            this.control = control;
            this.item = item;

            this.control.Tag = item;
            // Only Validating is handled, so typing alone never updates the item.
            this.control.Validating += EventValidating;
        }

        /// <summary>
        /// データをコントロールへ出力
        /// </summary>
        public void SetToControl()
        {
            control.Text = item.ToString();
            // MaxLength limits what the user types; text set from code is not cut to it.
            control.MaxLength = item.GetWidth();
        }

        /// <summary>
        /// コントロールからデータを受取る。
        /// </summary>
        public void GetFromControl( )
        {
            // 末尾のスペースは取り除いてから、登録する
            item.FromGui( control.Text.TrimEnd(' '));
        }

        protected void EventValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 末尾のスペースは取り除いてから、登録する
            string sz = control.Text.TrimEnd( ' ' );

            // Trimming happens before validation, so 'ABC  ' is validated and stored as 'ABC'.
            if (item.IsValidated(sz))
            {
                bool duplicate = false;
                ParamDb_Node node = item.owner;
                // The duplicate check runs only when the node's name tag is not marked NoProblem.
                if( node.NameTag.DuplicationLevel != DuplicateAlert.NoProblem ){
                    duplicate = node.CheckDuplicationNameTag( sz, true );
                }
                if( duplicate == false ){
                    GetFromControl();
                }
                else{
                    // A duplicate keeps focus in the box and is reported with the tag's editor
                    // title.
                    SentinelMessage.Show( node.NameTag.GetEditorTitle() + " already exists." );
                    e.Cancel = true;
                    return;
                }
            }
            else{
                e.Cancel = true;
            }
        }

        public void Refresh()
        {
            control.Text = item.ToString();
        }
    }
}
