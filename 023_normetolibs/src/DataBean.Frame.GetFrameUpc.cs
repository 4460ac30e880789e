/*
 * Maps one frameupccd row, in the column order selected by getFrameFromUPCCD, to a Frame.
 * Identity, style and measurement columns go to their own constructor arguments. Descriptive
 * columns are folded into a single notes string through addNotes, each with its label.
 */
#region Using Statements
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ImportZenvedexUPCCD;
#endregion

namespace normeto.libs
{
	public partial class DataBean
	{
		#region Functions

		#region getFrame

		private Frame getFrameUPC(DatabaseReader dr)
		{
			// A zero upc falls back to column 1, fpcid, as the identifier.
			long upc = dr.GetInt64(0);
			if (upc == 0)
				upc = dr.GetInt64(1);

			string man = getString(dr, 2);
			string collection = getString(dr, 3);
			string style = getString(dr, 4);
			string color = getString(dr, 5);
			string pg = getString(dr, 6);
			string material = getString(dr, 7);
			string eye = getString(dr, 8);
			string dbl = getString(dr, 9);
			string tmpls = getString(dr, 10);
			string a = getString(dr, 11);
			string b = getString(dr, 12);
			string mansku = getString(dr, 17);

			// fcwprice is read as text and turned into a long by getLongFromFloat.
			long fcw = getLongFromFloat(getString(dr, 14));
			StringBuilder notes = new StringBuilder();
			addNotes(notes, "LensColor:", getString(dr, 15));
			addNotes(notes, "Bridge:", getString(dr, 16));
			addNotes(notes, "ED:", getString(dr, 13));
			addNotes(notes, "Circ:", getString(dr, 18));

			string gender = getString(dr, 19);
			addNotes(notes, "Age:", getString(dr, 20));
			addNotes(notes, "RT:", getString(dr, 21));
			addNotes(notes, "F Shape:", getString(dr, 22));
			addNotes(notes, "Country:", getString(dr, 23));
			addNotes(notes, "Man SKU:", getString(dr, 24));
			addNotes(notes, "Year:", getString(dr, 25));

			// trim leading ", " from the notes...
			string notesString = notes.ToString();
			// The first two characters are removed only when the string is longer than two
			// characters; a string of two or fewer characters is kept unchanged.
			if( notesString.Length > 2 ) {
				notesString = notesString.Substring( 2 );
			}


			// The remaining numeric identifiers are passed as zero and the trailing text arguments
			// as empty strings.
			return new Frame(0, 0, 0L, fcw, 0L, upc, man, collection, style, color, pg, material, eye, dbl, tmpls, a, b, mansku, notesString, "",
				"", false, gender);
		}
		#endregion



		#endregion
	}
}
