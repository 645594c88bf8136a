// Stand-in for Small Basic's GraphicsWindow, Shapes and Controls (Microsoft.SmallBasic.Library).
// The real window is WPF; this one is a Windows Forms window on a UI thread of its own, and every
// call is carried out on that thread. Shapes are drawn in the order they were added.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
  internal sealed class Shape
  {
    internal string Name, Text;
    internal float X, Y, Width, Height, ToX, ToY, FromX, FromY, LineX, LineY;
    internal int Opacity = 100;
    internal bool Visible = true;
    internal Image Image;
    internal Control Control;
    internal Color Brush, Pen;
    internal float PenWidth;
    internal Font Font;
    private readonly Stopwatch glide = new Stopwatch();
    private float glideMs;

    internal bool Gliding => glide.IsRunning;

    internal void Move(float x, float y)
    {
      glide.Reset();
      X = ToX = x;
      Y = ToY = y;
    }

    internal void Glide(float x, float y, float ms)
    {
      FromX = X;
      FromY = Y;
      ToX = x;
      ToY = y;
      glideMs = Math.Max(ms, 1);
      glide.Restart();
    }

    // Moves a gliding shape on; it ends exactly where it was sent.
    internal void Step()
    {
      if (!glide.IsRunning) return;
      float done = Math.Min(glide.ElapsedMilliseconds / glideMs, 1);
      if (done >= 1) Move(ToX, ToY);
      else
      {
        X = FromX + (ToX - FromX) * done;
        Y = FromY + (ToY - FromY) * done;
      }
    }

    internal RectangleF Bounds =>
      Text != null ? new RectangleF(new PointF(X, Y), TextRenderer.MeasureText(Text, Font))
      : Image == null && Width == 0 ? RectangleF.FromLTRB(Math.Min(X, LineX), Math.Min(Y, LineY), Math.Max(X, LineX) + PenWidth, Math.Max(Y, LineY) + PenWidth)
      : new RectangleF(X, Y, Width, Height);

    private Color Faded(Color color) => Color.FromArgb(color.A * Opacity / 100, color);

    internal void Paint(Graphics graphics)
    {
      if (Image != null)
      {
        var fade = new ImageAttributes();
        fade.SetColorMatrix(new ColorMatrix { Matrix33 = Opacity / 100f });
        graphics.DrawImage(Image, Rectangle.Round(Bounds), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, fade);
      }
      else if (Text != null)
      {
        using (var brush = new SolidBrush(Faded(Brush))) graphics.DrawString(Text, Font, brush, X, Y);
      }
      else
      {
        using (var pen = new Pen(Faded(Pen), PenWidth))
        using (var brush = new SolidBrush(Faded(Brush)))
        {
          if (Width == 0) graphics.DrawLine(pen, X, Y, LineX, LineY);
          else
          {
            graphics.FillRectangle(brush, X, Y, Width, Height);
            graphics.DrawRectangle(pen, X, Y, Width, Height);
          }
        }
      }
    }
  }

  public static class GraphicsWindow
  {
    internal static Canvas form;
    private static Thread window;
    internal static readonly List<Shape> shapes = new List<Shape>();
    private static readonly List<Tuple<Image, Rectangle>> background = new List<Tuple<Image, Rectangle>>();

    internal sealed class Canvas : Form
    {
      private Shape hovered;

      internal Canvas()
      {
        DoubleBuffered = true;
        KeyPreview = true;
        StartPosition = FormStartPosition.Manual;
        var clock = new System.Windows.Forms.Timer { Interval = 15 };
        clock.Tick += (sender, e) =>
        {
          if (!shapes.Any(shape => shape.Gliding)) return;
          shapes.ForEach(shape => shape.Step());
          Invalidate();
        };
        clock.Start();
      }

      // The topmost shown shape under the pointer.
      internal Shape ShapeAt(Point point) => shapes.LastOrDefault(shape => shape.Visible && shape.Bounds.Contains(point));

      protected override void OnPaint(PaintEventArgs e)
      {
        base.OnPaint(e);
        foreach (var image in background) e.Graphics.DrawImage(image.Item1, image.Item2);
        foreach (var shape in shapes.Where(shape => shape.Visible && shape.Control == null)) shape.Paint(e.Graphics);
      }

      private void Hover(Shape shape)
      {
        if (shape == hovered) return;
        if (hovered != null) FC.FCControls.Raise(hovered.Name, "MouseLeave");
        hovered = shape;
        if (shape != null) FC.FCControls.Raise(shape.Name, "MouseEnter");
      }

      protected override void OnMouseMove(MouseEventArgs e) => Hover(ShapeAt(e.Location));
      protected override void OnMouseLeave(EventArgs e) => Hover(null);

      protected override void OnMouseDown(MouseEventArgs e)
      {
        var shape = ShapeAt(e.Location);
        if (shape != null) FC.FCControls.Raise(shape.Name, "MouseDown");
      }

      protected override void OnMouseUp(MouseEventArgs e)
      {
        var shape = ShapeAt(e.Location);
        if (shape != null) FC.FCControls.Raise(shape.Name, "MouseUp");
      }

      protected override void OnKeyUp(KeyEventArgs e) => RaiseKeyUp(e.KeyCode);
    }

    // The window opens at the first call that needs it.
    internal static Canvas Window
    {
      get
      {
        if (form != null) return form;
        var shown = new ManualResetEvent(false);
        window = new Thread(() =>
        {
          var canvas = new Canvas();
          canvas.Shown += (sender, e) => shown.Set();
          form = canvas;
          Application.Run(canvas);
        });
        window.SetApartmentState(ApartmentState.STA);
        window.Start();
        shown.WaitOne();
        return form;
      }
    }

    internal static T Ui<T>(Func<T> call) => Window.InvokeRequired ? (T)form.Invoke(call) : call();

    internal static void Ui(Action call) => Ui(() =>
    {
      call();
      form.Invalidate();
      return true;
    });

    internal static void Close() => Ui(() => form.Close());

    internal static void WaitUntilClosed() => window?.Join();

    internal static Color ColorOf(Primitive color) => ColorTranslator.FromHtml(color.ToString());

    internal static Shape Find(Primitive name) => shapes.FirstOrDefault(shape => shape.Name == name.ToString());

    // Changes the named shape on the window's thread; a name that is no shape is ignored.
    internal static void Change(Primitive name, Action<Shape> change) => Ui(() =>
    {
      var shape = Find(name);
      if (shape == null) return;
      change(shape);
      if (shape.Control == null) return;
      shape.Control.SetBounds((int)shape.X, (int)shape.Y, (int)shape.Width, (int)shape.Height);
      shape.Control.Visible = shape.Visible;
    });

    internal static Task RaiseKeyUp(Keys key) => Events.Raise(() =>
    {
      LastKey = key == Keys.Enter ? "Return" : key.ToString();
      KeyUp?.Invoke();
    });

    public static event SmallBasicCallback KeyUp;
    public static Primitive LastKey { get; private set; } = "";
    public static Primitive BrushColor { get; set; } = "SlateBlue";
    public static Primitive PenColor { get; set; } = "Black";
    public static Primitive PenWidth { get; set; } = 2;
    public static Primitive FontSize { get; set; } = 12;

    /// <summary>
    /// Title, BackgroundColor, CanResize, Left, Top, Width and Height can only be set in this stub,
    /// whereas Small Basic's GraphicsWindow also lets each of them be read.
    /// </summary>
    public static Primitive Title
    {
      set => Ui(() => form.Text = value.ToString());
    }

    public static Primitive BackgroundColor
    {
      set => Ui(() => form.BackColor = ColorOf(value));
    }

    public static Primitive CanResize
    {
      set => Ui(() =>
      {
        form.MaximizeBox = value == "True";
        form.FormBorderStyle = value == "True" ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
      });
    }

    public static Primitive Left
    {
      set => Ui(() => form.Left = (int)value.Value);
    }

    public static Primitive Top
    {
      set => Ui(() => form.Top = (int)value.Value);
    }

    public static Primitive Width
    {
      set => Ui(() => form.ClientSize = new Size((int)value.Value, form.ClientSize.Height));
    }

    public static Primitive Height
    {
      set => Ui(() => form.ClientSize = new Size(form.ClientSize.Width, (int)value.Value));
    }

    // Draws into the background layer, under all shapes.
    public static void DrawResizedImage(Primitive imageName, Primitive x, Primitive y, Primitive width, Primitive height)
    {
      var image = Image.FromFile(File.Local(imageName));
      Ui(() => background.Add(Tuple.Create(image, new Rectangle((int)x.Value, (int)y.Value, (int)width.Value, (int)height.Value))));
    }

    public static Primitive GetColorFromRGB(Primitive red, Primitive green, Primitive blue) =>
      $"#{(int)red.Value:X2}{(int)green.Value:X2}{(int)blue.Value:X2}";
  }

  public static class Shapes
  {
    private static int count;

    // Adds a shape in the current brush, pen and font, and gives it a new name.
    internal static Primitive Add(string kind, Shape shape, Control control = null)
    {
      shape.Name = kind + Interlocked.Increment(ref count);
      shape.Brush = GraphicsWindow.ColorOf(GraphicsWindow.BrushColor);
      shape.Pen = GraphicsWindow.ColorOf(GraphicsWindow.PenColor);
      shape.PenWidth = (float)GraphicsWindow.PenWidth.Value;
      // Every shape gets the generic sans-serif family at FontSize here, whereas Small Basic also
      // applies GraphicsWindow's FontName, FontBold and FontItalic.
      shape.Font = new Font(FontFamily.GenericSansSerif, (float)GraphicsWindow.FontSize.Value, GraphicsUnit.Pixel);
      GraphicsWindow.Ui(() =>
      {
        GraphicsWindow.shapes.Add(shape);
        if (control == null) return;
        shape.Control = control;
        control.Font = shape.Font;
        control.ForeColor = shape.Brush;
        GraphicsWindow.form.Controls.Add(control);
      });
      return shape.Name;
    }

    public static Primitive AddLine(Primitive x1, Primitive y1, Primitive x2, Primitive y2) =>
      Add("Line", new Shape { X = (float)x1.Value, Y = (float)y1.Value, LineX = (float)x2.Value, LineY = (float)y2.Value });

    public static Primitive AddImage(Primitive imageName)
    {
      // In 32-bit colour, so that its opacity blends with what lies under it.
      var image = new Bitmap(Image.FromFile(File.Local(imageName)));
      return Add("Image", new Shape { Image = image, Width = image.Width, Height = image.Height });
    }

    public static Primitive AddRectangle(Primitive width, Primitive height) =>
      Add("Rectangle", new Shape { Width = (float)width.Value, Height = (float)height.Value });

    public static Primitive AddText(Primitive text) => Add("Text", new Shape { Text = text.ToString() });

    public static void Move(Primitive shapeName, Primitive x, Primitive y) =>
      GraphicsWindow.Change(shapeName, shape => shape.Move((float)x.Value, (float)y.Value));

    public static void SetOpacity(Primitive shapeName, Primitive level) =>
      GraphicsWindow.Change(shapeName, shape => shape.Opacity = (int)level.Value);

    public static void HideShape(Primitive shapeName) => GraphicsWindow.Change(shapeName, shape => shape.Visible = false);

    public static void ShowShape(Primitive shapeName) => GraphicsWindow.Change(shapeName, shape => shape.Visible = true);

    public static void SetText(Primitive shapeName, Primitive text) =>
      GraphicsWindow.Change(shapeName, shape => shape.Text = text.ToString());
  }

  public static class Controls
  {
    public static Primitive AddTextBox(Primitive left, Primitive top)
    {
      var box = new TextBox();
      return Shapes.Add("TextBox", new Shape { X = (float)left.Value, Y = (float)top.Value, Width = box.Width, Height = box.Height }, box);
    }

    public static void SetSize(Primitive control, Primitive width, Primitive height) =>
      GraphicsWindow.Change(control, shape =>
      {
        shape.Width = (float)width.Value;
        shape.Height = (float)height.Value;
      });

    public static Primitive GetTextBoxText(Primitive textBoxName) =>
      GraphicsWindow.Ui(() => GraphicsWindow.Find(textBoxName).Control.Text);

    public static void SetTextBoxText(Primitive textBoxName, Primitive text) =>
      GraphicsWindow.Change(textBoxName, shape => shape.Control.Text = text.ToString());
  }
}
