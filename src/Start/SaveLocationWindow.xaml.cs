using AccountApplication.Helper;
using AccountApplication.Model;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace AccountApplication.Start
{
    /// <summary>
    /// Interaction logic for SaveLocationWindow.xaml
    /// </summary>
    public partial class SaveLocationWindow : Window
    {
        public String FileName { get; set; }
        public Boolean IsApproved { get; set; }
        
        public SaveLocationWindow()
        {
            InitializeComponent();
            
        }
        
        /// <summary>
        /// FileName and IsApproved are set only for a non-empty name that passes IsValidFilename;
        /// otherwise the window stays open and shows a warning.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(RecordName.Text) && IsValidFilename(RecordName.Text))
            {
                FileName = RecordName.Text;
                IsApproved = true;
                this.Close();
            }
            else
            {
                Warning.Text = "Lütfen Geçerli bir isim girin.";
            }
        }

        private bool IsValidFilename(string testName)
        {

            // The characters invalid in a file name (separators, colon, wildcards among them) are
            // escaped into one character class, so any single occurrence rejects the name.
            Regex invalidCharacters = new Regex(string.Format("[{0}]", Regex.Escape(new String(System.IO.Path.GetInvalidFileNameChars()))));
            if (invalidCharacters.IsMatch(testName))
            {
                return false;
            }
            else
                return true;
        }
        
    }
}
