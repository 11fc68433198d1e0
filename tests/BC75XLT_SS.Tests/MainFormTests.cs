/*
 * Drives MainForm and the search-lockout panel through their real controls. Controls are found by
 * walking the control tree and screens are opened by selecting tree nodes by path. The checks
 * cover a bank's 30-row grid, a setting saved to a file and restored on open, and the rules for
 * adding lockout frequencies.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BC125AT_SS;
using Calvelin.Scaner.SS;
using Xunit;

namespace BC75XLT_SS.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Recursive and depth-first: a control is yielded before its children, and matches under
        /// non-matching controls are still found.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T) yield return (T)control;
                foreach (T child in Find<T>(control)) yield return child;
            }
        }

        /// <summary>
        /// Searches only root nodes and the first root's children. Single throws unless exactly one
        /// node has the path.
        /// </summary>
        private static void Select(MainForm form, string path)
        {
            TreeView tree = Find<TreeView>(form).Single();
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Concat(tree.Nodes[0].Nodes.Cast<TreeNode>()).Single(n => n.FullPath == path);
        }

        [Fact]
        public void Bank1ShowsItsThirtyChannels()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Select(form, "Channel Storage\\Bank 1");
                DataGridView grid = Find<DataGridView>(form).Single();
                Assert.Equal(30, grid.RowCount);
                Assert.Equal("CH001", grid.Rows[0].HeaderCell.Value);
                Assert.Equal("CH030", grid.Rows[29].HeaderCell.Value);
            }
        }

        [Fact]
        public void SettingChangedOnAScreenIsSavedAndTheScreenIsRebuiltOnOpen()
        {
            string file = Path.GetTempFileName();
            using (MainForm form = new MainForm())
            {
                form.Show();
                Select(form, "Global Settings");
                // Tag holds the Volume item itself, so this is a reference comparison.
                ComboBox volume = Find<ComboBox>(form).Single(c => c.Tag == Database.GlobalOption.Volume);
                volume.SelectedItem = "Level 12";
                Assert.True(form.SaveFile(file));
                Assert.Contains("Misc\t\t\tOff\t\t\t12\t2\tUSA", File.ReadAllLines(file));

                // The combo is looked up again because opening rebuilds the screen.
                form.OpenFile(file);
                volume = Find<ComboBox>(form).Single(c => c.Tag == Database.GlobalOption.Volume);
                Assert.Equal("Level 12", volume.Text);
            }
            File.Delete(file);
        }

        [Fact]
        public void LockoutFrequenciesFollowTheAddRules()
        {
            Database.Clear();
            SearchLockoutsPanel panel = new SearchLockoutsPanel(Database.SearchLockouts);
            Assert.Null(panel.AddFrequency("462.5625"));
            Assert.Null(panel.AddFrequency("151.82"));
            Assert.Equal(new[] { "151.82000", "462.56250" }, Find<ListBox>(panel).Single().Items.Cast<object>().Select(i => i.ToString()));
            Assert.True(Database.IsModified());

            // Empty, 600 and negative input are invalid; an exact repeat is a duplicate.
            Assert.Equal(SntlMsgId.InvalidFrequency, panel.AddFrequency(""));
            Assert.Equal(SntlMsgId.InvalidFrequency, panel.AddFrequency("600"));
            Assert.Equal(SntlMsgId.InvalidFrequency, panel.AddFrequency("-146"));
            Assert.Equal(SntlMsgId.Duplicated_GlobalAvoids, panel.AddFrequency("151.82"));
            // Two entries exist, so i starts at 2 and the loop adds 406.2, 406.3 and so on up to
            // the limit. The extra 420 is then refused.
            for (int i = 2; i < DEFINE.MaxGlobalLockout; i++)
            {
                Assert.Null(panel.AddFrequency((406 + i * 0.1m).ToString()));
            }
            Assert.Equal(SntlMsgId.OverLimit_Gll_Frequency, panel.AddFrequency("420"));
            Assert.Equal(DEFINE.MaxGlobalLockout, Database.SearchLockouts.FrequenciesList.Count);
        }
    }
}
