/*
 * Checks how a write form's progress handler drives its single label and bar. A Report carrying a
 * stage number sets the message and moves the bar, and a plain percentage moves the bar within
 * that stage.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Calvelin.Scaner.SS;
using Xunit;

namespace BC75XLT_SS.Tests
{
    public class ProgressBoxTests
    {
        private class WriteForm : AccessHomePatrolForm
        {
            public WriteForm() : base(true, null)
            {
                // Setup runs here, before the test looks up the form's label and bar.
                Setup();
            }
        }

        [Fact]
        public void ReportsMoveTheMessageAndTheBarByStage()
        {
            using (WriteForm form = new WriteForm())
            {
                Label message = form.Controls.OfType<Label>().Single();
                ProgressBar bar = form.Controls.OfType<ProgressBar>().Single();

                // Stage 2 sets the bar to 23. The 50 percent report adds 9 / 2, which is 4 in
                // integer division, giving 27. Stage 12 gives Complete and 100.
                form.worker_ProgressChanged(null, new ProgressChangedEventArgs(0, new Report(2)));
                Assert.Equal("Writing to Scanner", message.Text);
                Assert.Equal(3 + 20, bar.Value);

                form.worker_ProgressChanged(null, new ProgressChangedEventArgs(50, null));
                Assert.Equal(3 + 20 + 9 / 2, bar.Value);

                form.worker_ProgressChanged(null, new ProgressChangedEventArgs(0, new Report(12)));
                Assert.Equal("Complete", message.Text);
                Assert.Equal(100, bar.Value);
            }
        }
    }
}
