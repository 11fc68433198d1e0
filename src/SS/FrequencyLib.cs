/*
 * Decides whether a frequency lies in one of the accepted bands. Strings and decimals are taken as
 * MHz and scaled to whole Hz by ToUInt32. The Hz value is then checked against the inclusive
 * ranges in FrequencyTable, and zero passes only when Accept0MHz is set.
 */
using System;

namespace Calvelin.Scaner.SS {
    /// <summary>
    /// 周波数有効性チェッカーです。
    /// </summary>
    static class FrequencyLib {
        /// <summary>
        /// 周波数(MHz)が有効かを返します。
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        public static bool IsValidated(string freq, bool Accept0MHz) {
            // An unparseable string fails here before the zero rule is reached, whereas
            // ToUInt32(string) would turn it into 0.
            decimal value;
            return (decimal.TryParse(freq, out value) && IsValidated(value, Accept0MHz));
        }
        /// <summary>
        /// 周波数(MHz)が有効かを返します。
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        public static bool IsValidated(decimal freq, bool Accept0MHz) {
            UInt32 f = ToUInt32(freq);
            return IsValidated(f, Accept0MHz);
        }
        /// <summary>
        /// 周波数(Hz)が有効かを返します。
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        public static bool IsValidated(UInt32 freq, bool Accept0MHz) {
            if (Accept0MHz && freq == 0) {
                return true;
            }
            // Length of a two-dimensional array counts every element, so halving it gives the
            // number of rows. Each row is an inclusive low/high pair in Hz. Example: 145.5 MHz
            // becomes 145500000 Hz and falls in the 144000000 to 147999999 row.
            for (int index = 0; index < (FrequencyTable.Length / 2); index++) {
                if (FrequencyTable[index,0] <= freq && freq <= FrequencyTable[index,1]) {
                    return true;
                }
            }
            return false;
        }
        public static uint ToUInt32(decimal freq) {
            // Negative values, and values of 4000 MHz and above, map to 3999999999 Hz, which lies
            // outside every table row, so they fail validation. The cast drops any fraction of a
            // Hz.
            if (freq >= 0 && freq < new decimal(4000)) {
                return ((uint)(freq * new decimal(1000) * new decimal(1000)));
            }
            return (3999999999U);
        }
        public static uint ToUInt32(string freq) {
            decimal value;
            if (decimal.TryParse(freq, out value)) {
                return ToUInt32(value);
            }
            return (0U);
        }
        public static decimal ToDecimal(uint freq) {
            return freq;
        }
/// <summary>
/// 有効な周波数テーブルです
/// </summary>
        private static uint[,] FrequencyTable = new uint[,]{
	        {25000000U,   26964999U},
	        {26965000U,   27409999U},
	        {27410000U,   27999999U},
	        {28000000U,   29699999U},
	        {29700000U,   49999999U},
	        {50000000U,   54000000U},

	        {108000000U,  136999999U},
	        {137000000U,  143999999U},
	        {144000000U,  147999999U},
	        {148000000U,  150799999U},
	        {150800000U,  161999999U},

	        {162000000U,  174000000U},
	        {406000000U,  419999999U},
	        {420000000U,  449999999U},
	        {450000000U,  469999999U},
	        {470000000U,  512000000U},
        };
    }
}
