/*
 * Static store for all settings, kept as a fixed array of root nodes that every whole-database
 * operation walks in the same order. Clear must run before anything else, since RootNodes is null
 * until it does. Load and Save move the data to and from a tab-separated text file, one line per
 * tag. WriteToTarget and ReadFromTarget move it over the Remote link from a BackgroundWorker,
 * report a step number as progress and stop between nodes on cancellation. The roots' Modified
 * flags drive the save prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
    public static class Database
    {
        public static ParamDb_Node[] RootNodes;
        public static ChannelDb ChannelDatabase;

        //global
        public static DbGlobalOption GlobalOption;

        //search
        public static DbServiceSearch ServiceSearch = null;
        public static BC125AT_SS.DbCustomSearch CustomSearch = null;
        public static DbSearchOption GeneralSearch = null;
        public static DbSearchLockoutList SearchLockouts = null;

        public static DbCloseCall CloseCall;

        public static void Clear()
        {
            ChannelDatabase = new ChannelDb();

            GlobalOption = new DbGlobalOption(null);

            ServiceSearch = new DbServiceSearch(null);
            CustomSearch = new BC125AT_SS.DbCustomSearch(null);
            CloseCall = new DbCloseCall(null);
            GeneralSearch = new DbSearchOption(null);
            SearchLockouts = new DbSearchLockoutList(null);

            // This order fixes the order of lines in saved files and of transfers to and from the
            // scanner.
            RootNodes = new ParamDb_Node[] { GlobalOption, ServiceSearch, CustomSearch, CloseCall, GeneralSearch, SearchLockouts,ChannelDatabase };
        }

        public static void Load(string FileName)
        {
            //初期化
            Clear();

            StreamReader  hFile = null;
            try
            {
                hFile = new StreamReader(FileName);
                List<List<string>> tags = new List<List<string>>();
                foreach (ParamDb_Node node in RootNodes)
                {
                    tags.Add(node.GetFileItemTags());
                }

                string strData;
                while ((strData = hFile.ReadLine()) != null)
                {
                    // The first tab-separated field is the tag; each root whose tag list contains
                    // it receives the whole line, and a line with an unknown tag is skipped.
                    string[] items = strData.Split(new char[] { '\t' });
                    for (int i = 0; i < tags.Count; i++)
                    {
                        List<string> t = tags[i];
                        if (t != null && t.IndexOf(items[0]) > -1)
                        {
                            RootNodes[i].ReadFile(items[0], items);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows only the message, so callers see one exception type; the original type
                // and stack are dropped.
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (hFile != null) hFile.Close();
            }
        }

        public static void Save(string FileName)
        {
            StreamWriter hFile = null;

            try
            {
                hFile = new StreamWriter(FileName,false);
                foreach (ParamDb_Node root in RootNodes)
                {
                    root.WriteFile(hFile);
                    // Cleared right after each root is written, so a failure part way leaves the
                    // earlier roots already marked unmodified.
                    root.Modified = false;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                if (hFile != null) hFile.Close();
            }
        }

        public static void WriteToTarget(BackgroundWorker Worker, DoWorkEventArgs Event,Remote rmt)
        {
            // Step numbers run 1 before the CLR command, 2 to 8 for the seven roots and 9 at the
            // end; a cancel returns before the final report.
            int value = 1;
            Worker.ReportProgress(0, new Report(value++));
            rmt.Command("CLR", true, false,30000);
            foreach (ParamDb_Node node in RootNodes)
            {
                if (Worker.CancellationPending)
                {
                    Event.Cancel = true;
                    return;
                }
                Worker.ReportProgress(0, new Report(value++));
                node.WriteToTarget(Worker, Event, rmt);
            }
            Worker.ReportProgress(0, new Report(value));
        }

        public static void ReadFromTarget(BackgroundWorker Worker, DoWorkEventArgs Event,Remote rmt)
        {
            int value = 1;
            // Replaces the current data with fresh nodes before reading, so a cancel leaves only
            // the roots read so far filled. Progress runs 1 to 7 per root and 8 at the end.
            Clear();

            foreach (ParamDb_Node node in RootNodes)
            {
                if (Worker.CancellationPending)
                {
                    Event.Cancel = true;
                    return;
                }
                Worker.ReportProgress(0, new Report(value++));
                node.ReadFromTarget(Worker, Event, rmt);
            }
            Worker.ReportProgress(0, new Report(value));
        }

        public static Boolean IsModified()
        {

            foreach (ParamDb_Node node in RootNodes)
            {
                if (node.Modified)
                {
                    return true;
                }
            }
            return false;
        }

        public static void ClearModified()
        {

            foreach (ParamDb_Node node in RootNodes)
            {
                node.Modified = false;
            }
        }

         /// <summary>
         /// Marks every root as changed, so IsModified returns true until a save or ClearModified.
         /// </summary>
         public static void SetModified()
        {

            foreach (ParamDb_Node node in RootNodes)
            {
                node.Modified = true;
            }
        }
    }
} // namespace Calvelin.Scaner.SS
