using System.Linq;
using System.Windows.Forms;
using Evaluation_Tool.Sources_Files;
using Evaluation_Tool.Sources_Files.MainForm;
using Xunit;

namespace Evaluation_Tool.Tests
{
    public class CatalogueTests
    {
        [Fact]
        public void EachSeriesOffersItsProductsInCatalogueOrder()
        {
            Assert.Equal(new[] { "GYPRO2300", "GYPRO2300LD", "GYPRO3300", "GYPRO4300", "GYPRO4050" }, Products_List.GetProductsbySeries("GYPRO® Series"));
            Assert.Equal(new[] { "AXO315", "AXO314", "AXO305", "AXO301" }, Products_List.GetProductsbySeries("AXO® Series"));
            Assert.Empty(Products_List.GetProductsbySeries("GYPRO"));
            Assert.Empty(Products_List.GetProductsbySeries(null));
        }

        [Fact]
        public void ProductDialogListsTheSeriesAndClosesOnlyOncePicked()
        {
            Ui.Run(() =>
            {
                frmSelectProduct dialog = new frmSelectProduct("AXO® Series");
                dialog.Show();
                ComboBox list = Priv.Get<ComboBox>(dialog, "cmbProducts");
                Button valider = Priv.Get<Button>(dialog, "cmdValider");
                Assert.Equal("Select your AXO® Series product", Priv.Get<Label>(dialog, "lblTitle").Text);
                Assert.Equal(new[] { "AXO315", "AXO314", "AXO305", "AXO301" }, list.Items.Cast<string>());

                valider.PerformClick();
                Assert.True(dialog.Visible);
                Assert.Null(dialog.SelectedProduct);

                list.SelectedIndex = 2;
                valider.PerformClick();
                Assert.False(dialog.Visible);
                Assert.Equal("AXO305", dialog.SelectedProduct);
                dialog.Dispose();

                Assert.Equal("Select your GYPRO® Series product", Priv.Get<Label>(new frmSelectProduct("GYPRO® Series"), "lblTitle").Text);
            });
        }
    }
}
