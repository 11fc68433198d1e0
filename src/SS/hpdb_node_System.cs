/*
 * Base for bank-level nodes: both constructors set the node level to System.
 */
namespace Calvelin.Scaner.SS {
    /// <summary>
    /// バンク階層(System)の基底クラスです。
    /// </summary>
    public class hpdbSystem : ParamDb_Node {
        public hpdbSystem() : this(null) { }
        public hpdbSystem(ParamDb_Node parent) : base(parent) {
            this.Sdbn_Level = SDBN_LEVEL.System;
        }
    }
}
