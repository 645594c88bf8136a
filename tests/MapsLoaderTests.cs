// The jobs of MapsLoader, through the program as it runs: started from its own start with the
// catalog stand-in serving (stubs/catalog.sh), clicked at points of its window and typed into it
// through the dispatch the window's own mouse and key handling uses.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FC;
using Microsoft.SmallBasic.Library;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program's state is static and shared: the exit test, which ends it, runs last.
public class ExitLast : ITestCaseOrderer
{
  /// <summary>
  /// OrderBy on a bool puts false before true, so only ExitEndsTheProgram sorts to the end, and
  /// because OrderBy is stable the other tests keep their order.
  /// </summary>
  public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase =>
    testCases.OrderBy(test => test.TestMethod.Method.Name == nameof(MapsLoaderTests.ExitEndsTheProgram));
}

/// <summary>
/// The orderer is found by its full type name and its assembly's name, so these strings must match
/// ExitLast, which has no namespace, and the test assembly.
/// </summary>
[TestCaseOrderer("ExitLast", "MapsLoader.Tests")]
public class MapsLoaderTests
{
  static readonly string Here = System.AppDomain.CurrentDomain.BaseDirectory;
  static readonly string Stubs = FindStubs(Here);
  static readonly string[] Menu = { "Лучшее", "AOS", "RPG", "TD", "HD", "Arena", "Company", "Другое", "Выход" };
  /// <summary>
  /// Static initializers run in textual order, so Here and Stubs are set before Start runs; the
  /// program starts once, when the class is first used, and every test drives that same run.
  /// </summary>
  static readonly Thread Program = Start();

  /// <summary>
  /// Climbs parent folders until one holds stubs/catalog; if none does, the climb reaches the root,
  /// where GetDirectoryName gives null and Path.Combine throws.
  /// </summary>
  static string FindStubs(string folder) =>
    Directory.Exists(Path.Combine(folder, "stubs", "catalog")) ? Path.Combine(folder, "stubs") : FindStubs(Path.GetDirectoryName(folder));

  static Thread Start()
  {
    // Main is static and non-public, so it is looked up with those binding flags and invoked by
    // reflection, with no arguments.
    var main = Assembly.LoadFrom(Path.Combine(Here, "MapsLoader.exe")).GetType("_SmallBasicProgram")
      .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
    // The program runs on its own STA thread, so the test thread stays free to click and read the
    // window while the program is running.
    var program = new Thread(() => main.Invoke(null, null));
    program.SetApartmentState(ApartmentState.STA);
    program.Start();
    // Ready means the window exists, the exit label is drawn and no shape is still gliding, so the
    // first test never sees the menu half in place.
    Until(() => GraphicsWindow.form != null && Texts().Contains("Выход") && !Shown().Any(shape => shape.Gliding));
    return program;
  }

  // Each test begins at the menu.
  public MapsLoaderTests()
  {
    // xUnit builds a new instance for each test, so this runs before every test and stops at once
    // if an earlier test ended the program.
    Assert.True(Program.IsAlive);
    // The point that HomeHidesTheFrame shows leads back to the menu from a category page.
    Press(517, 423);
  }

  static void Until(System.Func<bool> condition)
  {
    // Polls up to 200 times at 50 ms, about ten seconds in all.
    for (int wait = 0; wait < 200 && !condition(); wait++) Thread.Sleep(50);
    // Checks once more after the wait, so a condition that is still false fails the test instead
    // of passing silently.
    Assert.True(condition());
  }

  /// <summary>
  /// The list is copied on the window's thread, so enumerating it cannot race with the program
  /// adding or hiding shapes.
  /// </summary>
  static List<Shape> Shown() => GraphicsWindow.Ui(() => GraphicsWindow.shapes.Where(shape => shape.Visible).ToList());

  /// <summary>
  /// Texts come in drawing order, which is the order the shapes were added, so comparisons against
  /// Menu depend on that order.
  /// </summary>
  static List<string> Texts() => Shown().Where(shape => !string.IsNullOrEmpty(shape.Text)).Select(shape => shape.Text).ToList();

  /// <summary>
  /// Drops the menu labels and the all-digit page number, leaving only the entries of the page.
  /// </summary>
  static List<string> MapNames() => Texts().Where(text => !Menu.Contains(text) && !text.All(char.IsDigit)).ToList();

  // Mouse down and up on the shape the window shows at that point.
  static Task Click(int x, int y)
  {
    // If no shape lies at the point, shape is null and the next line throws.
    var shape = GraphicsWindow.Ui(() => GraphicsWindow.form.ShapeAt(new Point(x, y)));
    FCControls.Raise(shape.Name, "MouseDown");
    // Only the MouseUp handler's task is returned, for the caller to wait on.
    return FCControls.Raise(shape.Name, "MouseUp");
  }

  /// <summary>
  /// Wait gives false if the handler has not finished within ten seconds, which fails the test; a
  /// handler that threw makes Wait throw instead.
  /// </summary>
  static void Done(Task handler) => Assert.True(handler.Wait(10000));

  static void Press(int x, int y) => Done(Click(x, y));

  static void Press(string text)
  {
    // Single requires exactly one shown shape with this text.
    var shape = Shown().Single(shown => shown.Text == text);
    // Clicks 2 pixels inside the shape's top-left corner, so ShapeAt finds this shape unless a
    // shape added later covers that point.
    Press((int)shape.X + 2, (int)shape.Y + 2);
  }

  /// <summary>
  /// Exactly one shape carries a Windows Forms control: the search text box.
  /// </summary>
  static Shape TextBox() => GraphicsWindow.shapes.Single(shape => shape.Control != null);

  /// <summary>
  /// Sets the text on the window's thread directly, without raising any key events.
  /// </summary>
  static void Type(string text) => GraphicsWindow.Ui(() => TextBox().Control.Text = text);

  // Reads the modal message the click brought up and closes it.
  static string Dialog(Task click)
  {
    Form dialog = null;
    // Polls for any open form other than the main window; the assignment inside the lambda keeps
    // the form that was found.
    Until(() => (dialog = GraphicsWindow.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != GraphicsWindow.form))) != null);
    string said = GraphicsWindow.Ui(() => dialog.Text + ": " + dialog.Controls.OfType<Label>().Single().Text);
    // Closing the dialog ends ShowDialog, which lets the click's handler finish; only then is the
    // click waited on.
    GraphicsWindow.Ui(() => dialog.Close());
    Done(click);
    return said;
  }

  static string CatalogList(string name) => System.IO.File.ReadAllText(Path.Combine(Stubs, "catalog", "Maps", "Log", name + ".txt"));

  // The names of one page of a catalog list: a line that says how many, then five "Name/URL".
  static List<string> Names(string list, int page)
  {
    // Each page takes six lines, so page 2 skips 6 lines; lines[0] is then the count of that page.
    var lines = CatalogList(list).Split('\n').Skip((page - 1) * 6).ToList();
    return lines.Skip(1).Take(int.Parse(lines[0])).Select(line => line.Split('/')[0]).Where(name => name != "").ToList();
  }

  /// <summary>
  /// The whole log is read on each call; tests compare what was added after a count taken earlier.
  /// </summary>
  static string[] Requests() => System.IO.File.ReadAllLines(Path.Combine(Stubs, "catalog.log"));

  /// <summary>
  /// Line numbers are 1-based.
  /// </summary>
  static string OptionLine(int line) => System.IO.File.ReadAllLines(Path.Combine(Here, "Options.ini"))[line - 1];

  [Fact]
  public void StartDownloadsTheListsAndShowsTheMenu()
  {
    var lists = new[] { "Best", "AOS", "RPG", "TD", "HD", "Arena", "Company", "Other" };
    foreach (var list in lists)
      Assert.Equal(CatalogList(list), System.IO.File.ReadAllText(Path.Combine(Here, "Maps Log", list + ".txt")));
    // Log.txt holds the lists in menu order, each followed by "\n".
    Assert.Equal(string.Concat(lists.Select(list => CatalogList(list) + "\n")), System.IO.File.ReadAllText(Path.Combine(Here, "Log.txt")));
    Assert.Equal(Menu, Texts());
    // Waits because the menu labels glide to x 38 rather than being placed there.
    Until(() => Shown().Where(shape => Menu.Contains(shape.Text)).All(shape => shape.X == 38));
  }

  [Fact]
  public void ACategoryShowsItsFirstPage()
  {
    Press("Лучшее");
    // Except also drops duplicate texts, so a name that appears twice on a page is compared once.
    Assert.Equal(Names("Best", 1), Texts().Except(Menu));
    Press("AOS");
    Assert.Equal(new[] { "1" }.Concat(Names("AOS", 1)), Texts().Except(Menu));
  }

  [Fact]
  public void NextAndBackTurnThePages()
  {
    Press("AOS");
    // 428,392 is the next-page point and 263,392 the back point.
    Press(428, 392);
    Assert.Equal(new[] { "2" }.Concat(Names("AOS", 2)), Texts().Except(Menu));
    Press(263, 392);
    Assert.Equal(new[] { "1" }.Concat(Names("AOS", 1)), Texts().Except(Menu));
    // Going back from page 1 stays on page 1.
    Press(263, 392);
    Assert.Contains("1", Texts());
    // The page number moves left as it gets a second digit.
    for (int page = 2; page <= 10; page++) Press(428, 392);
    Assert.Equal(336, Shown().Single(shape => shape.Text == "10").X);
  }

  [Fact]
  public void AMapEntryDownloadsItsMapOnce()
  {
    int before = Requests().Length;
    Press("AOS");
    // One entry is clicked on the AOS page and one on the HD page; each map file must be requested
    // exactly once.
    Press(300, 120);
    Press("HD");
    Press(300, 170);
    var sent = Requests().Skip(before).ToList();
    Assert.Single(sent, line => line.Contains("GET /Maps/Files/DotA_Allstars.w3x "));
    Assert.Single(sent, line => line.Contains("GET /Maps/Files/Island_Defense.w3x "));
    // Each entry click also sends one request for the web page, two in all.
    Assert.Equal(2, sent.Count(line => line.Contains("GET /Web/wordpress/ ")));
    // An empty slot, "/http://" in the list, sends nothing.
    before = Requests().Length;
    Press("RPG");
    Press(300, 270);
    Assert.Empty(Requests().Skip(before));
  }

  [Fact]
  public void RefreshDownloadsTheListsAgain()
  {
    // The catalog's Other list is changed on disk, so the refresh at 78,423 must fetch it again.
    string other = Path.Combine(Stubs, "catalog", "Maps", "Log", "Other.txt"), before = System.IO.File.ReadAllText(other);
    string changed = "1\nTree Tag Classic/http://maps-catalog.example/Maps/Files/Tree_Tag.w3x\n/http://\n/http://\n/http://\n/http://\n";
    try
    {
      System.IO.File.WriteAllText(other, changed);
      Press("Другое");
      Assert.Equal("MapsLoader: Обновление списка карт зевершено.", Dialog(Click(78, 423)));
      Assert.Equal(changed, System.IO.File.ReadAllText(Path.Combine(Here, "Maps Log", "Other.txt")));
      Assert.Contains("Tree Tag Classic", System.IO.File.ReadAllText(Path.Combine(Here, "Log.txt")));
      Assert.Equal(Menu, Texts());
      Press("Другое");
      Assert.Equal(new[] { "1", "Tree Tag Classic" }, Texts().Except(Menu));
    }
    finally
    {
      // Restores the list and refreshes once more, so later tests see the original lists.
      System.IO.File.WriteAllText(other, before);
      Dialog(Click(78, 423));
    }
  }

  [Fact]
  public void EnterSearchesTheLists()
  {
    // 133,423 opens the search box; a second click there runs the search.
    Press(133, 423);
    Assert.True(TextBox().Visible);
    Type("Dota");
    // Enter goes through RaiseKeyUp, the same path the window's key handling uses.
    Done(GraphicsWindow.RaiseKeyUp(Keys.Enter));
    Assert.Equal(new[] { "Dota LoD", "Dota IMBA" }, MapNames());
    // The first line of Log_Search.txt is skipped; the two hits after it must be the names shown.
    Assert.Equal(new[] { "Dota LoD", "Dota IMBA" },
      System.IO.File.ReadAllLines(Path.Combine(Here, "Log_Search.txt")).Skip(1).Take(2).Select(line => line.Split('/')[0]));
    Assert.False(TextBox().Visible);
    // A search whose hits come as the timer ticks ends: its ticks made quick, as on a slow machine.
    Microsoft.SmallBasic.Library.Timer.Interval = 3;
    try
    {
      for (int search = 0; search < 20; search++)
      {
        Press(133, 423);
        Type("of the");
        Done(GraphicsWindow.RaiseKeyUp(Keys.Enter));
      }
    }
    finally
    {
      // The interval is restored even if a search hangs.
      Microsoft.SmallBasic.Library.Timer.Interval = 25;
    }
  }

  [Fact]
  public void ASearchWithoutHitsSaysSo()
  {
    // Both a text with no hits and an empty text must bring up the error message.
    foreach (var text in new[] { "Nothing Like This", "" })
    {
      Press(133, 423);
      Type(text);
      Assert.Equal("Ошибка поиска: По запросу: " + text + " ничего не найдено.", Dialog(Click(133, 423)));
      // The text box is cleared after a failed search.
      Assert.Equal("", GraphicsWindow.Ui(() => TextBox().Control.Text));
      Assert.Empty(MapNames());
    }
  }

  [Fact]
  public void OptionsSaveTheBlackBackgroundAndMusic()
  {
    var sound = new StringWriter();
    // The Sound stub writes its calls to the console, so capturing the output shows what was
    // played or stopped.
    System.Console.SetOut(sound);
    try
    {
      Press(610, 423);
      Assert.Equal(new[] { "Черный Фон", "Музыка" }, Texts().Except(Menu));
      Press(407, 145);
      Press(407, 197);
      Press(345, 326);
      Assert.Equal(new[] { "True", "True" }, new[] { OptionLine(1), OptionLine(3) });
      Assert.Contains("Sound.Play " + Path.Combine(Here, "Music.mp3"), sound.ToString());
      Press("Лучшее");
      // With the black background on, a category page shows a Rectangle shape.
      Assert.Contains(Shown(), shape => shape.Name.StartsWith("Rectangle"));
    }
    finally
    {
      // Toggling both options again and saving switches them back off, even when an assertion
      // above failed.
      Press(610, 423);
      Press(407, 145);
      Press(407, 197);
      Press(345, 326);
    }
    Assert.Equal(new[] { "False", "False" }, new[] { OptionLine(1), OptionLine(3) });
    Assert.Contains("Sound.Stop ", sound.ToString());
    Press("Лучшее");
    Assert.DoesNotContain(Shown(), shape => shape.Name.StartsWith("Rectangle"));
  }

  [Fact]
  public void InfoShowsTheInfoText()
  {
    Press(563, 423);
    // The whole of Info.txt is shown as a single text.
    Assert.Equal(new[] { System.IO.File.ReadAllText(Path.Combine(Here, "Info.txt")) }, Texts().Except(Menu));
  }

  [Fact]
  public void HomeHidesTheFrame()
  {
    Press("AOS");
    Press(517, 423);
    Assert.Equal(Menu, Texts());
    // The frame consists of the Line shapes and the 300-wide images, and none of them may remain
    // at home.
    Assert.DoesNotContain(Shown(), shape => shape.Name.StartsWith("Line") || shape.Name.StartsWith("Image") && shape.Width == 300);
  }

  [Fact]
  public void ButtonsAnswerThePointer()
  {
    // The button at 10,80 is driven by raising its events directly, not by moving the pointer.
    var button = GraphicsWindow.Ui(() => GraphicsWindow.form.ShapeAt(new Point(10, 80)));
    Done(FCControls.Raise(button.Name, "MouseEnter"));
    Until(() => !button.Gliding);
    // Entering makes the button glide to x 50; leaving brings it back to x 5 with width 118.
    Assert.Equal(50, button.X);
    Done(FCControls.Raise(button.Name, "MouseDown"));
    Assert.Equal(116, button.Width);
    Done(FCControls.Raise(button.Name, "MouseLeave"));
    Until(() => !button.Gliding);
    Assert.Equal(new[] { 5f, 118f }, new[] { button.X, button.Width });
    var options = GraphicsWindow.Ui(() => GraphicsWindow.form.ShapeAt(new Point(610, 423)));
    Done(FCControls.Raise(options.Name, "MouseEnter"));
    // The options button shows at opacity 80 while the pointer is over it and 35 otherwise.
    Assert.Equal(80, options.Opacity);
    Done(FCControls.Raise(options.Name, "MouseLeave"));
    Assert.Equal(35, options.Opacity);
  }

  [Fact]
  public void ExitEndsTheProgram()
  {
    Press("Выход");
    Until(() => !Program.IsAlive);
    // Closing the window disposes its form, and the program's thread has ended.
    Assert.True(GraphicsWindow.form.IsDisposed);
  }
}
