using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ELOS.Tests
{
    /// <summary>
    /// The form as src/Program.cs builds it, shown, and worked through its own controls.
    /// </summary>
    public sealed class Window : IDisposable
    {
        readonly ELOS form = new ELOS();

        public Window()
        {
            form.Show();
        }

        public T Control<T>(string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        public void Click(string button)
        {
            Control<Button>(button).PerformClick();
        }

        public string[] Output
        {
            get { return Control<ListBox>("listBox1").Items.Cast<object>().Select(item => item.ToString()).ToArray(); }
        }

        public string Field(string name)
        {
            return (string)typeof(ELOS).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Lists the groups of the directory stand-in and picks the first as admin group and the
        /// second as user group.
        /// </summary>
        public void PickGroups()
        {
            Control<TextBox>("ADServer").Text = "localhost:3890";
            Click("getGroups");
            Control<ListBox>("ADGrouplist").SelectedIndex = 0;
            Click("getAdmin");
            Control<ListBox>("ADGrouplist").SelectedIndex = 1;
            Click("getUser");
        }

        public void Dispose()
        {
            form.Dispose();
        }
    }
}
