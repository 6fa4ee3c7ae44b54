/*
 * Builds the ViewTotals page from its XAML markup at run time, then binds named elements of that
 * markup to fields of the same name so the page's other code can use the controls directly.
 * Loading the markup first creates the element tree and registers every x:Name in the page's name
 * scope. Each following line looks up one name in that scope and stores the result, typed as the
 * expected control, in a field. The names form a fixed grid of labels: one row g00, g0h and g01 to
 * g05, then four groups g1 to g4, each with rows tagged g, n, w and t over the same seven columns.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
    public partial class ViewTotals : ContentPage
    {
        /// <summary>
        /// Performs 123 lookups in total: one StackLayout, one Button and 121 Labels. Two of the
        /// labels are lblTitle and lblUmp, and the other 119 belong to the grid. None of these
        /// fields holds a control until this method has run, so any code that reads them has to run
        /// after it.
        /// </summary>
        void __InitComponentRuntime() {
            // Passing typeof(ObservAsst.ViewTotals) tells the loader which XAML resource belongs
            // to this page. Parsing it sets this page's content and properties and fills the name
            // scope. This step has to come before every FindByName call below, because the lookups
            // search only names that loading has already registered.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ObservAsst.ViewTotals));
            // Each lookup searches the page's name scope by exact string, case included. The
            // generic type argument has to agree with the element's type in the markup. If an
            // element is renamed in the XAML, the string here must change with it, or the field
            // will not reach that element.
            Top = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "Top");
            // lblTitle and lblUmp are the only labels here outside the grid naming pattern. They
            // are looked up like the rest, and their order among the lookups has no effect because
            // each call is independent.
            lblTitle = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblTitle");
            lblUmp = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblUmp");
            // BtnClose is the one Button in the set. Storing it in a field gives the page's code a
            // direct reference to it. Any handler wiring done in the markup itself is applied
            // during the load above, not by this lookup.
            BtnClose = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "BtnClose");
            // Starts the row with prefix g0, which uses two characters after the g where the
            // grouped rows below use three. Its seven columns are, in lookup order, 0, h, 1, 2, 3,
            // 4 and 5. That same column order repeats in every row that follows, so h always sits
            // between 0 and 1 in this list.
            g00 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g00");
            g0h = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g0h");
            g01 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g01");
            g02 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g02");
            g03 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g03");
            g04 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g04");
            g05 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g05");
            // Group 1 begins. Every group has four row tags (g, n, w, t), each with the seven
            // columns 0, h and 1 to 5, giving 4 × 7 = 28 labels per group. With four groups that
            // is 112 labels, and adding the seven in the g0 row gives the 119 grid labels. For
            // example, g1n3 is group 1, row tag n, column 3.
            g1g0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1g0");
            g1gh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1gh");
            g1g1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1g1");
            g1g2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1g2");
            g1g3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1g3");
            g1g4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1g4");
            g1g5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1g5");
            // Row tag n of group 1. It has the same seven columns as the g row above it, so an
            // index-by-index match holds across rows: g1g2 and g1n2 share column 2.
            g1n0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1n0");
            g1nh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1nh");
            g1n1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1n1");
            g1n2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1n2");
            g1n3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1n3");
            g1n4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1n4");
            g1n5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1n5");
            // Row tag w of group 1. The lookups run row by row and column by column. The order
            // only affects readability, because each call stands alone and assigns a different
            // field.
            g1w0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1w0");
            g1wh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1wh");
            g1w1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1w1");
            g1w2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1w2");
            g1w3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1w3");
            g1w4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1w4");
            g1w5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1w5");
            // Row tag t closes group 1. After g1t5, all 28 group-1 fields are assigned, and the
            // next line starts group 2 with the same layout.
            g1t0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1t0");
            g1th = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1th");
            g1t1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1t1");
            g1t2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1t2");
            g1t3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1t3");
            g1t4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1t4");
            g1t5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g1t5");
            // Group 2 repeats group 1's pattern with the digit changed from 1 to 2. Every field
            // name here is still g, then the group digit, then the row letter, then the column.
            // For instance, g2w4 is group 2, row tag w, column 4.
            g2g0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2g0");
            g2gh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2gh");
            g2g1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2g1");
            g2g2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2g2");
            g2g3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2g3");
            g2g4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2g4");
            g2g5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2g5");
            // Row tag n of group 2. Each name must exist once in the markup's name scope, because
            // a name scope cannot hold the same x:Name twice.
            g2n0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2n0");
            g2nh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2nh");
            g2n1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2n1");
            g2n2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2n2");
            g2n3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2n3");
            g2n4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2n4");
            g2n5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2n5");
            // Row tag w of group 2, again with columns 0, h and 1 to 5.
            g2w0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2w0");
            g2wh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2wh");
            g2w1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2w1");
            g2w2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2w2");
            g2w3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2w3");
            g2w4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2w4");
            g2w5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2w5");
            // Row tag t of group 2. Its last entry, g2t5, is the 28th label of this group.
            g2t0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2t0");
            g2th = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2th");
            g2t1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2t1");
            g2t2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2t2");
            g2t3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2t3");
            g2t4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2t4");
            g2t5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g2t5");
            // Group 3 begins with the same 28-label layout. Its four rows run from g3g0 through
            // g3t5.
            g3g0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3g0");
            g3gh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3gh");
            g3g1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3g1");
            g3g2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3g2");
            g3g3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3g3");
            g3g4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3g4");
            g3g5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3g5");
            // Row tag n of group 3. Following the pattern, the column h entry here is g3nh, the
            // second lookup of the row.
            g3n0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3n0");
            g3nh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3nh");
            g3n1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3n1");
            g3n2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3n2");
            g3n3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3n3");
            g3n4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3n4");
            g3n5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3n5");
            // Row tag w of group 3.
            g3w0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3w0");
            g3wh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3wh");
            g3w1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3w1");
            g3w2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3w2");
            g3w3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3w3");
            g3w4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3w4");
            g3w5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3w5");
            // Row tag t of group 3. It ends with g3t5, bringing the running count of grid labels
            // to 7 + 3 × 28 = 91.
            g3t0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3t0");
            g3th = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3th");
            g3t1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3t1");
            g3t2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3t2");
            g3t3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3t3");
            g3t4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3t4");
            g3t5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g3t5");
            // Group 4, the last group, begins. The 28 labels from here to the end bring the grid
            // total to 119.
            g4g0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4g0");
            g4gh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4gh");
            g4g1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4g1");
            g4g2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4g2");
            g4g3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4g3");
            g4g4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4g4");
            g4g5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4g5");
            // Row tag n of group 4.
            g4n0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4n0");
            g4nh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4nh");
            g4n1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4n1");
            g4n2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4n2");
            g4n3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4n3");
            g4n4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4n4");
            g4n5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4n5");
            // Row tag w of group 4.
            g4w0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4w0");
            g4wh = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4wh");
            g4w1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4w1");
            g4w2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4w2");
            g4w3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4w3");
            g4w4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4w4");
            g4w5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4w5");
            // Row tag t of group 4 is the last row of lookups. A label added to the markup under a
            // new name gets a field only if a matching lookup line exists here.
            g4t0 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4t0");
            g4th = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4th");
            g4t1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4t1");
            g4t2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4t2");
            g4t3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4t3");
            g4t4 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4t4");
            // g4t5 is the final lookup. Once this returns, every field named above has been
            // assigned, and the page's other code can read and update the labels.
            g4t5 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "g4t5");
        }
    }
}
