// Stand-in for Small Basic's runtime library (Microsoft.SmallBasic.Library): Primitive and the
// objects without a window that MapsLoader calls. Only the members it calls are here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
  public delegate void SmallBasicCallback();

  // Text, or an array of Primitives by index; numbers are text that reads as a number.
  public struct Primitive
  {
    private readonly string text;
    private readonly Dictionary<string, Primitive> items;

    private Primitive(string text, Dictionary<string, Primitive> items)
    {
      this.text = text;
      this.items = items;
    }

    public static implicit operator Primitive(string text) => new Primitive(text, null);
    public static implicit operator Primitive(int number) => Number(number);
    private static Primitive Number(decimal number) => number.ToString(CultureInfo.InvariantCulture);

    public override string ToString() => text ?? "";
    private bool IsNumber(out decimal number) => decimal.TryParse(ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    // Text that is no number counts 0.
    internal decimal Value => IsNumber(out var number) ? number : 0;

    public static Primitive operator +(Primitive a, Primitive b) =>
      a.IsNumber(out var x) && b.IsNumber(out var y) ? Number(x + y) : a.ToString() + b.ToString();
    public static Primitive operator -(Primitive a, Primitive b) => Number(a.Value - b.Value);
    public static Primitive operator /(Primitive a, Primitive b) => Number(a.Value / b.Value);
    public static bool operator ==(Primitive a, Primitive b) =>
      a.IsNumber(out var x) && b.IsNumber(out var y) ? x == y : a.ToString() == b.ToString();
    public static bool operator !=(Primitive a, Primitive b) => !(a == b);
    public static bool operator <(Primitive a, Primitive b) => a.Value < b.Value;
    public static bool operator >(Primitive a, Primitive b) => a.Value > b.Value;
    public static bool operator <=(Primitive a, Primitive b) => a.Value <= b.Value;
    public static bool operator >=(Primitive a, Primitive b) => a.Value >= b.Value;
    public override bool Equals(object other) => other is Primitive primitive && this == primitive;
    public override int GetHashCode() => ToString().GetHashCode();

    public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
    {
      var items = array.items == null ? new Dictionary<string, Primitive>() : new Dictionary<string, Primitive>(array.items);
      items[index.ToString()] = value;
      return new Primitive(null, items);
    }

    public static Primitive GetArrayValue(Primitive array, Primitive index) =>
      array.items != null && array.items.TryGetValue(index.ToString(), out var value) ? value : "";
  }

  // Files by the program's Windows paths; lines count from 1.
  public static class File
  {
    internal static string Local(Primitive path) => path.ToString().Replace('\\', Path.DirectorySeparatorChar);

    private static List<string> Lines(string path) =>
      System.IO.File.Exists(path) ? Regex.Split(System.IO.File.ReadAllText(path), "\r?\n").ToList() : new List<string>();

    private static void Write(string path, string contents, bool append)
    {
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      if (append) System.IO.File.AppendAllText(path, contents);
      else System.IO.File.WriteAllText(path, contents);
    }

    public static Primitive ReadContents(Primitive path) =>
      System.IO.File.Exists(Local(path)) ? System.IO.File.ReadAllText(Local(path)) : "";

    public static Primitive ReadLine(Primitive path, Primitive lineNumber) =>
      Lines(Local(path)).ElementAtOrDefault((int)lineNumber.Value - 1) ?? "";

    public static void WriteContents(Primitive path, Primitive contents) => Write(Local(path), contents.ToString(), false);

    public static void AppendContents(Primitive path, Primitive contents) => Write(Local(path), contents.ToString() + "\n", true);

    public static void WriteLine(Primitive path, Primitive lineNumber, Primitive contents)
    {
      var lines = Lines(Local(path));
      while (lines.Count < lineNumber.Value) lines.Add("");
      lines[(int)lineNumber.Value - 1] = contents.ToString();
      Write(Local(path), string.Join("\n", lines), false);
    }
  }

  public static class Network
  {
    public static Primitive GetWebPageContents(Primitive url)
    {
      try
      {
        using (var client = new WebClient { Encoding = Encoding.UTF8 }) return client.DownloadString(url.ToString());
      }
      catch (WebException)
      {
        return "";
      }
    }
  }

  public static class Text
  {
    public static Primitive GetLength(Primitive text) => text.ToString().Length;

    public static Primitive GetIndexOf(Primitive text, Primitive subText) =>
      subText.ToString() == "" ? 0 : text.ToString().IndexOf(subText.ToString(), StringComparison.Ordinal) + 1;

    public static Primitive GetSubText(Primitive text, Primitive start, Primitive length)
    {
      string whole = text.ToString();
      int from = (int)start.Value - 1, count = (int)length.Value;
      if (count < 1 || from < 0 || from >= whole.Length) return "";
      return whole.Substring(from, Math.Min(count, whole.Length - from));
    }
  }

  // Ticks on a thread of its own every Interval ms between Resume and Pause.
  public static class Timer
  {
    private static Thread clock;
    private static volatile bool running;
    private static int interval = 100000000;

    public static event SmallBasicCallback Tick;

    public static Primitive Interval
    {
      set => interval = (int)value.Value;
    }

    public static void Pause() => running = false;

    public static void Resume()
    {
      running = true;
      if (clock != null) return;
      clock = new Thread(() =>
      {
        while (true)
        {
          Thread.Sleep(interval);
          if (running) Tick?.Invoke();
        }
      }) { IsBackground = true };
      clock.Start();
    }
  }

  public static class Program
  {
    // The folder of the program's exe: the assembly that asks.
    public static Primitive Directory
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get => Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
    }

    /// <summary>
    /// Ending the program here goes through GraphicsWindow.Close, where Small Basic's Program.End
    /// stops the whole program at once, even with no window open.
    /// </summary>
    public static void End() => GraphicsWindow.Close();
  }

  public static class TextWindow
  {
    // The program never opens the text window, so there is nothing to wait for.
    public static void PauseIfVisible()
    {
    }
  }

  public static class Desktop
  {
    public static Primitive Width => Screen.PrimaryScreen.Bounds.Width;
    public static Primitive Height => Screen.PrimaryScreen.Bounds.Height;
  }

  // A device stand-in: it plays nothing and says what it would play.
  public static class Sound
  {
    public static void Play(Primitive filePath) => Console.WriteLine("Sound.Play " + File.Local(filePath));
    public static void Stop(Primitive filePath) => Console.WriteLine("Sound.Stop " + File.Local(filePath));
  }

  // The program's event subs run one after another on a thread of their own, so that the window
  // stays drawn while a sub waits and a modal dialog does not stop the window's thread.
  internal static class Events
  {
    private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

    static Events()
    {
      new Thread(() =>
      {
        foreach (var run in queue.GetConsumingEnumerable()) run();
      }) { IsBackground = true }.Start();
    }

    internal static Task Raise(Action sub)
    {
      var done = new TaskCompletionSource<bool>();
      queue.Add(() =>
      {
        try
        {
          sub();
          done.SetResult(true);
        }
        catch (Exception error)
        {
          Console.Error.WriteLine(error);
          done.SetException(error);
        }
      });
      return done.Task;
    }
  }
}

namespace Microsoft.SmallBasic.Library.Internal
{
  public static class SmallBasicApplication
  {
    /// <summary>
    /// The body is empty in this stub. Small Basic's BeginProgram sets up its runtime before the
    /// program's code runs.
    /// </summary>
    public static void BeginProgram()
    {
    }

    // Waits until the program's window is closed.
    public static void EndProgram() => GraphicsWindow.WaitUntilClosed();
  }
}
