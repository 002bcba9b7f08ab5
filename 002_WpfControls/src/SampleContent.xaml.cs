/*
 * Demo grid whose button appends the text box's current text to the list box as a new item.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    public partial class SampleContent : Grid
    {
        public SampleContent()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            listBox1.Items.Add(textBox1.Text);
        }
    }
}
