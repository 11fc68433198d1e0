/*
 * Bundles several CheckBoxItem flags into one item whose remote form is a string with one
 * character per flag in array order. CheckBoxListItem holds the generic behaviour and yields empty
 * text for display and file, so these flags travel only through the remote command path.
 * CcBandsItem fills four band flags but speaks a five-character remote format, writing a fixed 0
 * in the fourth position and reading that position into a throwaway item.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class CheckBoxListItem : TextboxItem
    {
        /// <summary>
        /// Must be set by a subclass before ToRmtString or FromRmt is called; the base constructor
        /// leaves it null.
        /// </summary>
        public CheckBoxItem [] bands;

        public CheckBoxListItem( ParamDb_Node owner )
            :base(owner)
        {
        }

        public override string ToString()
        {
            return "";
        }
        public override string ToFileString()
        {
            return "";
        }

        /// <summary>
        /// ファイルから読込む
        /// </summary>
        /// <param name="sz"></param>
        public override void FromFile( String sz )
        {
        }

        public override string ToRmtString()
        {
            StringBuilder tmp = new StringBuilder();
            foreach( CheckBoxItem cbi in bands ){
                tmp.Append( cbi.ToRmtString() );
            }
            return tmp.ToString();
        }

        /// <summary>
        /// One character is read per flag in array order, and flags past the end of a short string
        /// keep their current value.
        /// </summary>
        public override void FromRmt( String a )
        {
            int index = 0;
            foreach( CheckBoxItem cbi in bands ){
                if (a.Length > index)
                {
                    cbi.FromRmt(a.Substring(index, 1));
                    index++;
                }
            }
        }
    }

    public class CcBandsItem : CheckBoxListItem
    {
        public CcBandsItem( ParamDb_Node owner )
            : base(owner)
        {
            int index = 0;

            bands = new CheckBoxItem[4];

            bands[index++] = new CheckBoxItem( owner, "1:  25- 54 : VHF Low" ,true);
            bands[index++] = new CheckBoxItem( owner, "2: 108-137 : Civil Air" ,true);
            bands[index++] = new CheckBoxItem( owner, "3: 137-174 : VHF High" ,true);
            bands[index++] = new CheckBoxItem( owner, "4: 406-512 : UHF" ,true);
        }

          public override string ToRmtString()
        {
            StringBuilder tmp = new StringBuilder();

            uint i = 0;
            tmp.Append( bands[i++].ToRmtString());
            tmp.Append( bands[i++].ToRmtString());
            tmp.Append( bands[i++].ToRmtString());
            // Fixed filler in the fourth position, so the fourth band flag is written fifth.
            tmp.Append( "0" );
            tmp.Append( bands[i++].ToRmtString());

            return tmp.ToString();
        }

        public override void FromRmt(String a)
        {
            int index = 0;

            // Example: 11101 sets the first three bands from 1, 1, 1, sends the 0 into the
            // temporary item and sets the last band from the final 1, so the fourth character
            // never changes a stored band.
            CheckBoxItem [] tmps =
            {
                bands[0],
                bands[1],
                bands[2],
                new CheckBoxItem( owner, "225-320 : Military Air", false ),
                bands[3]
            };

            foreach( CheckBoxItem cbi in tmps ){
                if( a.Length > index ){
                    cbi.FromRmt(a.Substring(index,1));
                    index++;
                }
            }
        }
    }

}
