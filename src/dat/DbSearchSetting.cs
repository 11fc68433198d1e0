/*
 * Holds the general search options, delay and direction, for both the settings file and the
 * scanner. The file record tagged GeneralSearch and the SCO remote command use the same three-slot
 * layout, with a Reserve slot between delay and direction, so direction is always the third value.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class DbSearchOption : ParamDb_Node
    {
        public DelayItem                    Delay;
        public DirectionItem Direction;

        public DbSearchOption( ParamDb_Node parent )
            : base( parent ) 
        {
            Sdbn_Level = SDBN_LEVEL.Root;

            Delay       = new DelayItem( this );
            Direction   = new DirectionItem( this );

            CommandTag = "GeneralSearch";
            // Both arrays name the same item objects, so a value read from the file is the one
            // sent with SCO.
            FileItems = new ItemClass[]
            {
                Delay,
                Reserve,
                Direction
            };
            SioCommand = "SCO";
            SioItems = new ItemClass[]
            {
                Delay,
                Reserve,
                Direction
            };
        }

        /// <summary>
        /// Reports the single tag this node reads, matching CommandTag.
        /// </summary>
        public override List<string> GetFileItemTags()
        {
            List<string> ret = new List<string>();
            ret.Add( CommandTag );
            return ret;
        }
    }
}
