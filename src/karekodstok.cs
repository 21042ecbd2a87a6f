namespace BKSTNewServiceDemoApp
{
    using BKSTNewServiceDemoApp.Models;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Lists, for each GTIN typed in, the product name and the karekods in the Gln's stock.
    /// Services.getKarekodStockList1 renews token here when the service rejects it.
    /// </summary>
    public partial class karekodstok : Form
    {
        public string token = ServiceAuthorization.Token;

        public karekodstok()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            foreach (string line in textBox3.Lines)
            {
                string gtin = line.Trim();
                if (gtin == "")
                    continue;

                JsonTypeResult1 stock = Services.getKarekodStockList1(textBox1.Text.Trim(), textBox2.Text.Trim(), gtin, token);
                // Asked after the stock list, so that a token renewed there is used.
                JsonTypeResult product = Services.getProductNameFromGTIN(gtin, token);
                listBox1.Items.Add(gtin + " - " + (product.Result ? product.Data : product.Message));

                if (stock == null)
                    listBox1.Items.Add("    Cevap gelmedi");
                else if (!stock.Result)
                    listBox1.Items.Add("    " + stock.Message);
                else
                    foreach (string karekod in stock.Data)
                        listBox1.Items.Add("    " + karekod);
            }
        }
    }
}
