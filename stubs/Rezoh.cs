// Stand-in for RZGraphicsWindow of the Rezoh.Ru extension for Small Basic: the window's icon and state.
using System;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;

namespace Rezoh.Ru
{
  public static class RZGraphicsWindow
  {
    public static Primitive Icon
    {
      set => GraphicsWindow.Ui(() => GraphicsWindow.Window.Icon = new System.Drawing.Icon(File.Local(value)));
    }

    // "Minimized", "Normal" or "Maximized".
    public static void SetWindowState(Primitive state) =>
      GraphicsWindow.Ui(() => GraphicsWindow.Window.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), state.ToString()));
  }
}
