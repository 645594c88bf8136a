// Stand-in for the FC extension for Small Basic (FCControls, FCDialogs): shape events, moves and
// glides, a text box's background, web browsers, and message dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;

namespace FC
{
  public static class FCControls
  {
    private static readonly Dictionary<string, List<MethodInfo>> subs = new Dictionary<string, List<MethodInfo>>();
    private static int browsers;

    // The shape that raised the event now running.
    public static Primitive LastEventSource { get; private set; } = "";

    // Every sub registered on the shape and event runs, each once, on the program's event thread.
    internal static Task Raise(string shape, string mouseEvent) => Events.Raise(() =>
    {
      List<MethodInfo> registered;
      lock (subs)
      {
        if (!subs.TryGetValue(shape + " " + mouseEvent, out registered)) return;
        registered = registered.ToList();
      }
      LastEventSource = shape;
      foreach (var sub in registered) sub.Invoke(null, null);
    });

    // The program's static sub of that name, matched without regard to case.
    private static void Register(Primitive shape, string mouseEvent, Primitive subName, Assembly program)
    {
      var sub = program.GetTypes()
        .SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .First(method => string.Equals(method.Name, subName.ToString(), StringComparison.OrdinalIgnoreCase) && method.GetParameters().Length == 0);
      lock (subs)
      {
        string key = shape.ToString() + " " + mouseEvent;
        if (!subs.ContainsKey(key)) subs[key] = new List<MethodInfo>();
        if (!subs[key].Contains(sub)) subs[key].Add(sub);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterMouseEnterEvent(Primitive shapeName, Primitive subName) =>
      Register(shapeName, "MouseEnter", subName, Assembly.GetCallingAssembly());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterMouseLeaveEvent(Primitive shapeName, Primitive subName) =>
      Register(shapeName, "MouseLeave", subName, Assembly.GetCallingAssembly());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterMouseDownEvent(Primitive shapeName, Primitive subName) =>
      Register(shapeName, "MouseDown", subName, Assembly.GetCallingAssembly());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterMouseUpEvent(Primitive shapeName, Primitive subName) =>
      Register(shapeName, "MouseUp", subName, Assembly.GetCallingAssembly());

    public static void Move(Primitive shapeName, Primitive x, Primitive y) => Shapes.Move(shapeName, x, y);

    public static void MoveAsAnimation(Primitive shapeName, Primitive x, Primitive y, Primitive duration) =>
      GraphicsWindow.Change(shapeName, shape => shape.Glide((float)x.Value, (float)y.Value, (float)duration.Value));

    // From where the shape is going, so that a glide and its way back end where they began.
    public static void MoveAsAnimationBy(Primitive shapeName, Primitive x, Primitive y, Primitive duration) =>
      GraphicsWindow.Change(shapeName, shape => shape.Glide(shape.ToX + (float)x.Value, shape.ToY + (float)y.Value, (float)duration.Value));

    public static void SetBackground(Primitive controlName, Primitive color) =>
      GraphicsWindow.Change(controlName, shape => shape.Control.BackColor = GraphicsWindow.ColorOf(color));

    // No browser engine runs here: a browser is a name, and it loads a page as a browser would.
    public static Primitive AddWebBrowser(Primitive width, Primitive height) => "WebBrowser" + Interlocked.Increment(ref browsers);

    public static void SetUrlOfWebBrowser(Primitive browserName, Primitive url)
    {
      Console.WriteLine(browserName + " " + url);
      try
      {
        using (var client = new WebClient()) client.DownloadData(url.ToString());
      }
      catch (WebException)
      {
      }
    }
  }

  public static class FCDialogs
  {
    // The title of the next message.
    public static Primitive T_InformationDialogTitle { get; set; } = "";

    public static void ShowMessageAsInformation(Primitive text) => Show(text);

    public static void ShowMessageAsWarning(Primitive text) => Show(text);

    // A modal message over the program's window.
    private static void Show(Primitive text) => GraphicsWindow.Ui(() =>
    {
      var message = new Label { Text = text.ToString(), AutoSize = true, Location = new Point(16, 16) };
      var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      using (var dialog = new Form { Text = T_InformationDialogTitle.ToString(), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, AcceptButton = ok })
      {
        dialog.Controls.AddRange(new Control[] { message, ok });
        dialog.ClientSize = new Size(Math.Max(message.PreferredWidth + 32, 200), message.PreferredHeight + 72);
        ok.Location = new Point(dialog.ClientSize.Width - ok.Width - 16, dialog.ClientSize.Height - ok.Height - 12);
        dialog.ShowDialog(GraphicsWindow.form);
      }
    });
  }
}
