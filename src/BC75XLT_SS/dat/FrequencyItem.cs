/*
 * Keeps one frequency as an unsigned count of hertz and converts it between GUI text,
 * settings-file text and the scanner's remote-command digits. Editing goes through IsValidated,
 * which shows an error message on bad text, and then FromGui, which parses a decimal through
 * FrequencyLib and marks the owner node Modified only when the value really changes. The
 * Accept0MHz flag reaches both checks, so a zero frequency can be allowed per item. Compare gives
 * the ordering used when lists of these items are sorted, with inactive entries placed before
 * active ones.
 */
using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class FrequencyItem : ItemClass
    {
        /// <summary>
        /// Stored in hertz at full precision, while the display keeps 10 Hz steps and the remote
        /// format keeps 100 Hz steps.
        /// </summary>
        protected uint Frequency;            // value
        public bool Accept0MHz{set;get;}

        /// <param name="owner"></param>
        public FrequencyItem( ParamDb_Node owner )
            : this( owner, false )
        {
        }

        public FrequencyItem( ParamDb_Node owner, bool bAccept0MHz )
            : base( owner )
        {
            ItemType = ItemType.Input;
            TitleName = "Frequency";
            Accept0MHz = bAccept0MHz;
        }

        internal uint Value{
            get{return Frequency;}
            set{Frequency = value;}
        }

        public override string ToString()
        {
            // Example: 162550000 Hz gives 162 MHz and 550000 / 10 = 55000, formatted as 162.55000;
            // digits below 10 Hz are dropped.
            uint Mhz = Frequency / 1000000;
            uint Khz = (Frequency % 1000000) / 10;

            return string.Format( "{0:D}.{1:D5}", Mhz, Khz );
        }

        public override string ToFileString()
        {
            return Frequency.ToString();
        }

        public override void FromFile( String sz )
        {
            if( string.IsNullOrEmpty( sz ) ){
                sz = "0";
            }

            uint Tmp;
            bool ret = System.UInt32.TryParse( sz, out Tmp );
            if( ret == true ){
                Frequency = Tmp;
            }
            else{
                Frequency = 0;
            }
        }

        /// <summary>
        /// Example: 162550000 / 100 = 1625500, sent as the eight-digit string 01625500.
        /// </summary>
        public override string ToRmtString()
        {
            return (Frequency/100).ToString("D8");
        }

        public override void FromRmt( String a )
        {
            uint tmp;
            bool ret = System.UInt32.TryParse( a, out tmp );
            if( ret == true ){
                // The last digit of the remote value is both the step code and part of the
                // frequency, because the whole number is multiplied by 100; example: 01625502
                // gives 162550200, and step code 2 then adds 50 to make 162550250.
                uint Step = tmp % 10;  // ステップコードを切り出す
                Frequency = tmp * 100;         // 周波数部分の切出し

                switch( Step ){         // 小数点第4位はステップコードで設定
                    case 0: // DSP（注）
                    case 1: // PLL
                        break;
                    case 2: // FM
                    case 7: // FM Alt
                        Frequency += 50;
                        break;
                    case 3: // FM2
                        Frequency += 33;
                        break;
                    case 6: // FM2 Alt
                        Frequency += 66;
                        break;
                    case 4: // AM
                    case 5: // AM Alt
                        break;
                    default:
                        break;
                }
            }
            else{
                // Text that does not parse as an unsigned number resets the frequency to 0 rather
                // than keeping the old value.
                Frequency = 0;
            }
            return;
        }

        protected uint Parse( String sz )
        {
            // Returns 0 for null, empty or non-numeric text.
            uint ret = 0;
            if( string.IsNullOrEmpty( sz ) ){
                sz = "0";
            }
            uint x;
            if( uint.TryParse(sz, out x )){
                ret = x;
            }
            return ret;
        }

        public override bool FromGui(string sz)
        {
            decimal Tmp;

            if( Decimal.TryParse(sz, out Tmp) == true ){
                uint Parsed = FrequencyLib.ToUInt32( Tmp );

                if( FrequencyLib.IsValidated( Parsed, Accept0MHz) == true ){
                    // Values are compared at 10 Hz resolution, so input equal to the stored value
                    // apart from a sub-10 Hz offset set by FromRmt leaves that offset and the
                    // Modified flag untouched, yet still returns true.
                    if( Frequency/10 != Parsed/10 ){
                        Frequency = Parsed;
                        owner.Modified = true;
                    }
                    return true;
                }
            }
            return false;
        }
        public override int GetWidth(){
            return 10;
        }

        /// <summary>
        /// Unlike FromGui, this check tells the user about a rejected frequency through
        /// SentinelMessage before returning false.
        /// </summary>
        public override bool IsValidated(string data)
        {
            bool ret;
            ret = FrequencyLib.IsValidated(data, Accept0MHz);
            if( ret == false ){
                SentinelMessage.Show( SntlMsgId.InvalidFrequency );
            }
            return ret;
        }

        /// <summary>
        /// 比較関数
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override int Compare( ItemClass item )
        {
            // Null or any item that isn't a FrequencyItem is ranked lower than this one.
            FrequencyItem item2 = item as FrequencyItem;
            if( item2 == null ){
                return 1;
            }

            bool a = IsActive();
            bool b = item2.IsActive();

            // 両方がアクティブではないとき 常に等しい
            if( a == false && b == false ){
                return 0;
            }

            // 片方がアクティブではないとき　アクティブのほうが大きいことにし、入れ替え対象にする
            if( a == false ){
                return -1;
            }
            if( b == false ){
                return 1;
            }

            if( this.Value > item2.Value ){
                return 1;
            }
            if( this.Value < item2.Value ){
                return -1;
            }
            return 0;
        }

    }
}
