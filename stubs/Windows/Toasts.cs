// Stand-in for the Windows toasts (Windows.Foundation, Windows.Data.Xml.Dom on top of System.Xml,
// Windows.UI.Notifications): a toast is a small window at the bottom right of the screen, on a
// background thread of its own; a click on it raises Activated and closes it. Show also writes
// the toast's texts and image path as one line to standard output.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Windows.Data.Xml.Dom;
using Windows.Foundation;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Data.Xml.Dom
{
    public class XmlNode
    {
        internal readonly System.Xml.XmlNode Node;

        internal XmlNode(System.Xml.XmlNode node)
        {
            Node = node;
        }

        public object NodeValue
        {
            get { return Node.Value; }
            set { Node.Value = (string)value; }
        }

        public XmlNamedNodeMap Attributes
        {
            get { return new XmlNamedNodeMap(Node.Attributes); }
        }

        public XmlNode AppendChild(XmlNode child)
        {
            return new XmlNode(Node.AppendChild(child.Node));
        }
    }

    public class XmlNamedNodeMap
    {
        private readonly System.Xml.XmlAttributeCollection attributes;

        internal XmlNamedNodeMap(System.Xml.XmlAttributeCollection attributes)
        {
            this.attributes = attributes;
        }

        public XmlNode GetNamedItem(string name)
        {
            // Here a name with no such attribute gives an XmlNode wrapping null, whose NodeValue
            // then throws, where WinRT's GetNamedItem returns null.
            return new XmlNode(attributes.GetNamedItem(name));
        }
    }

    public class XmlNodeList
    {
        private readonly System.Xml.XmlNodeList nodes;

        internal XmlNodeList(System.Xml.XmlNodeList nodes)
        {
            this.nodes = nodes;
        }

        [System.Runtime.CompilerServices.IndexerName("At")]
        public XmlNode this[int index]
        {
            get { return Item(index); }
        }

        public XmlNode Item(int index)
        {
            return new XmlNode(nodes[index]);
        }
    }

    public class XmlDocument : XmlNode
    {
        internal XmlDocument(string xml) : base(new System.Xml.XmlDocument())
        {
            Document.LoadXml(xml);
        }

        internal System.Xml.XmlDocument Document
        {
            get { return (System.Xml.XmlDocument)Node; }
        }

        public XmlNodeList GetElementsByTagName(string name)
        {
            return new XmlNodeList(Document.GetElementsByTagName(name));
        }

        public XmlNode CreateTextNode(string data)
        {
            return new XmlNode(Document.CreateTextNode(data));
        }
    }
}

namespace Windows.UI.Notifications
{
    public enum ToastTemplateType
    {
        ToastImageAndText02
    }

    public static class ToastNotificationManager
    {
        public static XmlDocument GetTemplateContent(ToastTemplateType type)
        {
            return new XmlDocument($"<toast><visual><binding template=\"{type}\"><image id=\"1\" src=\"\"/><text id=\"1\"></text><text id=\"2\"></text></binding></visual></toast>");
        }

        public static ToastNotifier CreateToastNotifier(string applicationId)
        {
            // The applicationId is ignored here; in WinRT it names the app whose toasts the
            // notifier shows.
            return new ToastNotifier();
        }
    }

    public class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; private set; }

        public string Tag { get; set; }

        public event TypedEventHandler<ToastNotification, object> Activated;

        internal void Activate()
        {
            // Handlers get null as args here, where WinRT passes a ToastActivatedEventArgs.
            Activated?.Invoke(this, null);
        }
    }

    public class ToastNotifier
    {
        private static int shown;

        public void Show(ToastNotification toast)
        {
            System.Xml.XmlDocument xml = toast.Content.Document;
            string[] texts = xml.GetElementsByTagName("text").Cast<System.Xml.XmlNode>().Select(n => n.InnerText).ToArray();
            string src = xml.GetElementsByTagName("image")[0].Attributes["src"].Value;
            string image = src == "" ? "" : new Uri(src).LocalPath;
            Console.WriteLine($"toast: {string.Join(" | ", texts)} | {image}");

            // The image is read now: the next toast may download over the same file.
            Image picture = null;
            try
            {
                picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(image)));
            }
            catch (Exception)
            {
                // No image, or not one that can be shown: the toast goes without it.
            }
            int slot = Interlocked.Increment(ref shown) % 6;
            var thread = new Thread(() => Application.Run(new ToastForm(toast, texts, picture, slot)));
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }

    internal class ToastForm : Form
    {
        public ToastForm(ToastNotification toast, string[] texts, Image image, int slot)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
            Size = new Size(360, 80);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 8, area.Bottom - (Height + 8) * (slot + 1));

            var picture = new PictureBox { Bounds = new Rectangle(8, 8, 64, 64), SizeMode = PictureBoxSizeMode.Zoom, Image = image };
            var label = new Label { UseMnemonic = false, Bounds = new Rectangle(80, 8, 272, 64), Text = string.Join(Environment.NewLine, texts) };
            Controls.Add(picture);
            Controls.Add(label);

            EventHandler click = (sender, e) =>
            {
                try
                {
                    toast.Activate();
                }
                finally
                {
                    Close();
                }
            };
            Click += click;
            picture.Click += click;
            label.Click += click;
        }
    }
}
