/*
 * Holds the list of frequencies locked out of searching and moves it between the settings file and
 * the scanner. File records carry the AvoidFreqs tag with sixteen frequency slots each; the
 * scanner side sends one LOF command per frequency and reads with repeated GLF commands until an
 * invalid frequency comes back. Lists read from the scanner are sorted through GllComparer, which
 * defers to FrequencyItem.Compare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
    public class DbSearchLockoutList : ParamDb_Node
    {
        /// <summary>
        /// Each entry's owner is this node, so a GUI edit to an entry marks this node Modified.
        /// </summary>
        public List<FrequencyItem>  FrequenciesList;

        public DbSearchLockoutList()
            :this( null )
        {
        }

        public DbSearchLockoutList( ParamDb_Node parent )
            : base( parent ) 
        {
            Sdbn_Level = SDBN_LEVEL.Root;
            FrequenciesList = new  List<FrequencyItem>();
            CommandTag = "AvoidFreqs";
        }

        public override List<string> GetFileItemTags()
        {
            List<string> ret = new List<string>();
            ret.Add( CommandTag );
            return ret;
        }

        public override void ReadFile(string CmdTag, string[] Parameter)
        {
            if( CmdTag == CommandTag ){
                // The first two parameters are skipped; each later one becomes a frequency, and
                // values FrequencyLib rejects with the zero-MHz flag off are dropped, so one
                // record can yield fewer entries than it has slots.
                for( int i = 2 ; i < Parameter.Length ; i++ ){
                    FrequencyItem tmp = new FrequencyItem( this );
                    tmp.FromFile( Parameter[i] );
                    if( FrequencyLib.IsValidated(tmp.Value, false) == true ){
                        FrequenciesList.Add( tmp );
                    }
                }
            }
        }

        public override void WriteFile(System.IO.StreamWriter hFile)
        {
            List<ItemClass>     tmpItems = new List<ItemClass>();

            // Rounds up to whole records of 16: 20 frequencies give (20 + 15) / 16 = 2 records,
            // the second holding 4 frequencies and 12 Reserve fillers; an empty list writes no
            // record.
            int count = (FrequenciesList.Count+15)/16;

            for( int i = 0 ; i < count ; i++ ){
                tmpItems.Clear();
                // Each record starts with a Reserve item ahead of its sixteen slots.
                tmpItems.Add( Reserve );
                for( int j = 0 ; j < 16 ; j++ ){
                    if( FrequenciesList.Count > i*16 + j ){
                         tmpItems.Add( FrequenciesList[i*16+j] );
                    }
                    else{
                        tmpItems.Add( Reserve );
                    }
                }
                // FileItems is replaced before each base.WriteFile call, one record of 17 items at
                // a time, and afterwards keeps the last record's items.
                FileItems = tmpItems.ToArray();
                base.WriteFile( hFile );
            }
        }

        public void Remove( UInt32 freq )
        {
            // Walking backwards lets RemoveAt run without skipping the next entry, and every entry
            // with the matching value is removed, not just the first.
            for( int i = FrequenciesList.Count-1 ; i >= 0 ; i-- ){
                if( FrequenciesList[i].Value == freq ){
                    FrequenciesList.RemoveAt(i);
                }
            }
        }

        public void Sort()
        {
            FrequenciesList.Sort( new GllComparer() );
        }
        /// <summary>
        /// スキャナへ設定値を書込む
        /// </summary>
        public override void WriteToTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
            int Total = FrequenciesList.Count;
            int ProgressPercentage = 0;
            int i = 0;

            // SioItems is reassigned for each frequency, so base.WriteToTarget sends one LOF
            // command per entry.
            SioCommand = "LOF";
            foreach( FrequencyItem gll in FrequenciesList )
            {
                SioItems = new ItemClass[]{ gll };
                base.WriteToTarget(worker, e, rmt);
                i++;
                // Rounded percentage of entries sent, reported only when it changes: with 3
                // entries, i = 1 gives (333 + 5) / 10 = 33, i = 2 gives 67 and i = 3 gives 100; an
                // empty list never enters the loop, so Total is never a zero divisor.
                int NewPercentage = (i*1000/Total+5)/10;
                if (NewPercentage != ProgressPercentage){
                    ProgressPercentage = NewPercentage;
                    worker.ReportProgress(ProgressPercentage);
                }
            }
        }

        public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
            // The list is emptied first, so a read replaces the entries rather than merging with
            // them.
            FrequenciesList.Clear();
            while( true ){
                FrequencyItem Item = new FrequencyItem( this );

                SioCommand = "GLF";
                SioItems = new ItemClass [] { Item };

                ReceiveFromTarget( rmt, SioCommand, SioItems );
                // The first received value that fails validation ends the loop and is not added;
                // the loop has no count limit.
                if( FrequencyLib.IsValidated( Item.Value, false ) == false){
                    break;
                }
                FrequenciesList.Add(Item);
            }
            // Sorting puts inactive entries first and active ones in ascending frequency.
            Sort();
        }

        private class GllComparer : IComparer<FrequencyItem>
        {
            public int Compare( FrequencyItem x, FrequencyItem y )
            {
                // Null entries are placed before non-null ones.
                if( x == null && y == null ){
                    return 0;
                }
                if( x == null ){
                    return -1;
                }
                if( y == null ){
                    return 1;
                }
                return x.Compare(y);
            }
        }
    }
}
