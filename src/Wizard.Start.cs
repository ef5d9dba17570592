using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard
    {
        // A plain build: no client mode and no edition.
        bool ClientMode = false;
        bool isEditionA = false;
        bool isEditionB = false;
        bool isEditionC = false;
        bool isEditionD = false;
        bool isEditionE = false;
        bool isEditionF = false;

        TreeNode rootTreeNode;

        /// <summary>
        /// The image getters run once per row as SetObjects builds the list; the constructor resets
        /// imageGetterIndex before each list, so row n gets image n of that list.
        /// </summary>
        object ProductImageGetter(object rowObject)
        {
            return NextImageIndex(imageListProducts);
        }

        object FunctionImageGetter(object rowObject)
        {
            return NextImageIndex(imageListFunctions);
        }

        /// <summary>
        /// The constructor calls this after choosing the one product of a single-product client,
        /// so that product's settings are applied as if the user had picked it.
        /// </summary>
        void olvProducts_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ApplyProviderSettings(sender, e);
        }

        int NextImageIndex(ImageList images)
        {
            imageGetterIndex++;
            return imageGetterIndex < images.Images.Count ? imageGetterIndex : -1;
        }
    }
}
