// Stand-in for System.Security's X509Certificate2UI, which Mono leaves unimplemented: a plain
// WinForms list of the certificates (subject and serial number). Compiled in only off Windows.
namespace System.Security.Cryptography.X509Certificates
{
    using System.Windows.Forms;

    public static class X509Certificate2UI
    {
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            var list = new ListBox { Dock = DockStyle.Fill, SelectionMode = selectionFlag == X509SelectionFlag.MultiSelection ? SelectionMode.MultiExtended : SelectionMode.One };
            foreach (var cert in certificates)
            {
                // Each row shows only the subject and serial number, whereas the Windows dialog
                // also lists issuer, expiry and friendly name in columns.
                list.Items.Add(cert.Subject + "  " + cert.SerialNumber);
            }
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var form = new Form { Text = title, Width = 500, Height = 300, AcceptButton = ok };
            form.Controls.Add(list);
            form.Controls.Add(new Label { Text = message, Dock = DockStyle.Top });
            form.Controls.Add(ok);
            list.DoubleClick += (s, e) => form.DialogResult = DialogResult.OK;

            var result = new X509Certificate2Collection();
            using (form)
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    foreach (int i in list.SelectedIndices)
                    {
                        result.Add(certificates[i]);
                    }
                }
            }
            return result;
        }
    }
}
