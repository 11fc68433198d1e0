/*
 * Checks the static Database through a save-and-load round trip in a temporary file. A channel
 * typed into a bank's grid, the bank lockout and the Close Call settings must survive the trip. It
 * also checks that only one priority channel is kept per bank and that out-of-range frequencies
 * are refused. Each test starts with Database.Clear because the state is shared.
 */
using System.IO;
using System.Windows.Forms;
using Calvelin.Scaner.SS;
using Xunit;

namespace BC75XLT_SS.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Loads straight over the current data, so the asserts afterwards see only what went
        /// through the file.
        /// </summary>
        private static void SaveAndLoad()
        {
            string file = Path.GetTempFileName();
            Database.Save(file);
            Database.Load(file);
            File.Delete(file);
        }

        /// <summary>
        /// Pushes the bank's channels into a fresh grid panel and returns its first control as the
        /// grid.
        /// </summary>
        private static DataGridView BankGrid(hpdbConventional bank)
        {
            GuiGridPanel<hpdbConventional, hpdbCFrequency> panel = new GuiGridPanel<hpdbConventional, hpdbCFrequency>(bank, bank.ChannelList, DEFINE.NumberOfChannelsPerBank, true);
            panel.SetToControl();
            return (DataGridView)panel.Controls[0];
        }

        [Fact]
        public void ChannelEnteredInTheGridIsSavedAndLoaded()
        {
            Database.Clear();
            // Row 2 of the second bank is its third channel, so with 30 channels per bank its
            // header reads CH033 (30 + 3).
            hpdbConventional bank = (hpdbConventional)Database.ChannelDatabase.SystemList[1];
            DataGridView grid = BankGrid(bank);
            // Column 0 is frequency, 1 modulation, 3 lockout and 4 priority. GetFromControl then
            // copies the grid back into the channels.
            grid[0, 2].Value = "162.55000";
            grid[1, 2].Value = "FM";
            grid[3, 2].Value = "L/O";
            grid[4, 2].Value = "P-Ch";
            ((GuiGridPanelBase)grid.Parent).GetFromControl();
            // Index 2 reads back below as the third bank's own Lockout, while the second bank's
            // stays off.
            Database.ChannelDatabase.BankLockoutArray.bands[2].Value = true;

            SaveAndLoad();

            bank = (hpdbConventional)Database.ChannelDatabase.SystemList[1];
            hpdbCFrequency channel = bank.ChannelList[2];
            Assert.Equal("CH033", channel.RowHeader(2));
            Assert.Equal("162.55000", channel.Frequency.ToString());
            Assert.Equal("FM", channel.Modulation.ToString());
            Assert.True(channel.Lockout.Value);
            Assert.True(channel.PriChannel.Value);
            Assert.Equal("0.00000", bank.ChannelList[3].Frequency.ToString());
            Assert.False(bank.ChannelList[3].Lockout.Value);
            Assert.True(Database.ChannelDatabase.SystemList[2].Lockout.Value);
            Assert.False(Database.ChannelDatabase.SystemList[1].Lockout.Value);
            Assert.Equal(new[] { "C-Freq" }, channel.GetFileItemTags());

            // Clearing the flag first shows that neither the refused "abc" (the id stays 33) nor
            // re-entering the same 33 marks the database modified.
            Database.ClearModified();
            Assert.False(channel.MyId.FromGui("abc"));
            Assert.Equal(33, channel.MyId.Value);
            Assert.True(channel.MyId.FromGui("33"));
            Assert.False(Database.IsModified());
        }

        [Fact]
        public void OneChannelABankHasPriorityAndFrequenciesOutOfRangeAreRefused()
        {
            Database.Clear();
            hpdbConventional bank = (hpdbConventional)Database.ChannelDatabase.SystemList[0];
            DataGridView grid = BankGrid(bank);
            // P-Ch on rows 0 and 1; after reading back, only row 1 keeps it.
            grid[4, 0].Value = "P-Ch";
            grid[4, 1].Value = "P-Ch";
            ((GuiGridPanelBase)grid.Parent).GetFromControl();
            Assert.False(bank.ChannelList[0].PriChannel.Value);
            Assert.True(bank.ChannelList[1].PriChannel.Value);

            // 600 is refused, while 0, which an untouched channel shows, is accepted.
            Assert.False(bank.ChannelList[0].Frequency.FromGui("600"));
            Assert.True(bank.ChannelList[0].Frequency.FromGui("0"));
        }

        [Fact]
        public void CloseCallSettingsAreSavedAndLoaded()
        {
            Database.Clear();
            Database.CloseCall.Mode.FromGui("DND");
            Database.CloseCall.AlertTone.FromGui("On");
            Database.CloseCall.Bands.bands[2].FromGui("Off");

            SaveAndLoad();

            Assert.Equal("DND", Database.CloseCall.Mode.ToString());
            Assert.True(Database.CloseCall.AlertTone.Value);
            Assert.False(Database.CloseCall.AlertLight.Value);
            Assert.True(Database.CloseCall.Bands.bands[1].Value);
            Assert.False(Database.CloseCall.Bands.bands[2].Value);
        }
    }
}
