/*
 * Root node holding the scanner's global settings: key lock, volume, squelch, band plan and
 * priority scan, each an item object owned by this node. For files it maps the tags Misc and
 * Priority to ordered item arrays, and for the serial link it sends or receives one command per
 * setting group. Every read and write sets the shared CommandTag/SioCommand and FileItems/SioItems
 * fields and then calls a base routine that uses them, so each assignment must come before its
 * call.
 */
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

namespace Calvelin.Scaner.SS
{
    public class DbGlobalOption : ParamDb_Node
    {
        //Miscellaneous
        public KeyLockItem KeyLock = null;
        public VolumeItem Volume = null;
        public SquelchItem Squelch = null;
        //Priority
        public PriorityScanItem PriorityScan = null;
        public BandPlanModeItem BandPlan = null;

        public DbGlobalOption(ParamDb_Node parent)
            : base(parent)
        {
            // Marks this node as a top-level node under the database.
            Sdbn_Level = SDBN_LEVEL.Root;
            KeyLock = new KeyLockItem(this);
            PriorityScan = new PriorityScanItem(this);
            Volume = new VolumeItem(this);
            Squelch = new SquelchItem(this);
            BandPlan = new BandPlanModeItem(this);
        }

        #region ファイル入出力用メソッド

        public override void ReadFile(string CmdTag, string[] Parameter)
        {
            FileItems = null; //初期化
            switch (CmdTag)
            {
                case "Misc":
                    // Positions matter: Reserve fills the parameter slots this node does not keep,
                    // so each real item lines up with its field in the tab-separated line.
                    FileItems = new ItemClass[] { Reserve, Reserve, KeyLock, Reserve, Reserve, Volume, Squelch, BandPlan};
                    break;
                case "Priority":
                    FileItems = new ItemClass[] { PriorityScan };
                    break;
              
            }
            // A line with any other tag leaves FileItems null and is ignored.
            if (FileItems != null)
            {
                CommandTag = CmdTag;
                base.ReadFile(CmdTag, Parameter);
            }
        }

        public override void WriteFile(StreamWriter hFile)
        {
                // Writes the Misc line before the Priority line, each with the same item layout
                // that ReadFile expects for its tag.
                CommandTag = "Misc";
                FileItems = new ItemClass[] { Reserve,Reserve,KeyLock,Reserve,Reserve,Volume,Squelch,BandPlan};
                base.WriteFile(hFile);

                CommandTag = "Priority";
                FileItems = new ItemClass[] { PriorityScan};
                base.WriteFile(hFile);
        }

        public override List<string> GetFileItemTags()
        {
            // Must match the tags handled in ReadFile, because the database loader uses this list
            // to route file lines to this node.
            List<string> tags = new List<string>();
            tags.Add("Misc");
            tags.Add("Priority");
            return tags;
        }

        #endregion
 
        #region シリアル通信用メソッド

        public override void WriteToTarget(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, Remote rmt)
        {
            {
                // Band plan is sent first, before key lock, volume, squelch and priority.
                SioCommand = "BPL";
                SioItems = new ItemClass[] {  BandPlan };
                base.WriteToTarget(worker, e, rmt);
            }
            SioCommand = "KBP";
            SioItems = new ItemClass[] { Reserve,KeyLock };
            base.WriteToTarget(worker, e, rmt);
          
            SioCommand = "VOL";
            SioItems = new ItemClass[] { Volume };
            base.WriteToTarget(worker, e, rmt);  
 
            SioCommand = "SQL";
            SioItems = new ItemClass[] { Squelch };
            base.WriteToTarget(worker, e, rmt);

            SioCommand = "PRI";
            SioItems = new ItemClass[] { PriorityScan };
            base.WriteToTarget(worker, e, rmt);
          
     
        }

        public override void ReadFromTarget(BackgroundWorker worker, DoWorkEventArgs e, Remote rmt)
        {
             
            SioCommand = "BPL";
            SioItems = new ItemClass[]{BandPlan };
            // Items are filled through ReceiveFromTarget rather than the base ReadFromTarget; the
            // worker and event arguments are not used here.
            ReceiveFromTarget(rmt, SioCommand, SioItems);
            SioCommand = "KBP";
            SioItems = new ItemClass[] { Reserve,KeyLock };
            ReceiveFromTarget(rmt, SioCommand, SioItems);
      
            SioCommand = "VOL";
            SioItems = new ItemClass[] { Volume };
            ReceiveFromTarget(rmt, SioCommand, SioItems);
   
            SioCommand = "SQL";
            SioItems = new ItemClass[] { Squelch };
            ReceiveFromTarget(rmt, SioCommand, SioItems);
    
            SioCommand = "PRI";
            SioItems = new ItemClass[] { PriorityScan };
            ReceiveFromTarget(rmt, SioCommand, SioItems);
           
        }

        #endregion

    }
} // namespace Calvelin.Scaner.SS
