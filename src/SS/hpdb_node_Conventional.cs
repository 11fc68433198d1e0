/*
 * Holds one bank and its channels in ChannelList. WriteFile writes the bank's own row through the
 * base class first, then each channel in list order, so channel rows always follow their bank's
 * row.
 */
using System.Collections.Generic;
using System.IO;

namespace Calvelin.Scaner.SS {
    /// <summary>
    /// チャンネルを30ch持つバンクを示すクラスです。
    /// </summary>
    public class hpdbConventional : hpdbSystem {
        public List<hpdbCFrequency> ChannelList = new List<hpdbCFrequency>();

        public hpdbConventional() : this(null) { }
        public hpdbConventional(ParamDb_Node parent) : base(parent) {
            this.CommandTag = "Conventional";
        }

        /// <summary>
        /// A new array is built on every get. It lists only the id, name tag and lockout, because
        /// the channels are written separately by WriteFile.
        /// </summary>
        internal override ItemClass[] FileItems {
            get {
                ItemClass[] items = {
                    this.MyId,
                    this.NameTag,
                    this.Lockout,
                };
                return items;
            }
        }

        /// <summary>
        /// バンクの行に続けて、バンク内のチャンネルの行を書き込みます。
        /// </summary>
        public override void WriteFile(StreamWriter hFile) {
            base.WriteFile(hFile);
            foreach (hpdbCFrequency channel in this.ChannelList) {
                channel.WriteFile(hFile);
            }
        }
    }
}
