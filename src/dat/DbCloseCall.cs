/*
 * Holds the Close Call settings as one root-level node with two layouts. The file row tagged
 * CloseCall lists mode, tone, light and the first four band flags one by one. The CLC serial
 * command instead sends mode, tone, light, the whole band set and a reserve item.
 */
using System.Collections.Generic;

namespace Calvelin.Scaner.SS
{
    public class DbCloseCall : ParamDb_Node
    {
        public CcModeItem           Mode;
        public CcBandsItem          Bands;
        public CcAlertToneItem      AlertTone;
        public CcAlertLightItem     AlertLight;

        public DbCloseCall( ParamDb_Node parent )
            : base( parent ) 
        {
            Sdbn_Level = SDBN_LEVEL.Root;

            Mode        = new CcModeItem( this );
            Bands       = new CcBandsItem( this );
            AlertTone   = new CcAlertToneItem( this );
            AlertLight  = new CcAlertLightItem( this );

            CommandTag = "CloseCall";
            FileItems = new ItemClass[]
            {
                Mode,
                AlertTone,
                AlertLight,
                Bands.bands[0],
                Bands.bands[1],
                Bands.bands[2],
                Bands.bands[3]
            };
            SioCommand = "CLC";
            SioItems = new ItemClass[]
            {
                Mode,
                AlertTone,
                AlertLight,
                Bands,
                Reserve
            };
        }

        /// <summary>
        /// Returns only the CloseCall tag, so this node answers to a single file row kind.
        /// </summary>
        public override List<string> GetFileItemTags()
        {
            List<string> ret = new List<string>();
            ret.Add( CommandTag );
            return ret;
        }
    }
}
