/*
 * Builds a one-window catalog browser on Small Basic graphics. At start it reads Options.ini,
 * downloads eight category lists, saves each as a local file and joins them into Log.txt, then
 * draws a nine-entry side menu, a row of tool icons and a hidden central frame. All state lives in
 * static Primitive fields shared by every method. Mouse handlers are registered by name through
 * FCControls, and each checks FCControls.LastEventSource to learn which shape fired. A category
 * click sets number_to_log and line_of_page, then show_frame and show_list fill five caption slots
 * from that category's file, and clicking a slot loads its URL into a browser control.
 */
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;

sealed class _SmallBasicProgram
{
  /// <summary>
  /// Path of the background image, drawn once in _Main at the full 634 by 448 window size.
  /// </summary>
  private static Primitive fon;
  private static Primitive button_icon_menu;
  private static Primitive options_icon_button;
  private static Primitive info_icon_button;
  private static Primitive home_icon_button;
  private static Primitive info_maps_icon_button;
  private static Primitive ok_icon_button;
  private static Primitive on_off_icon_button;
  private static Primitive on_off_icon_button2;
  private static Primitive fon_icon_next_button;
  private static Primitive next_icon_button;
  private static Primitive back_icon_button;
  private static Primitive login_icon_button;
  private static Primitive search_icon_button;
  private static Primitive refresh_icon_button;
  private static Primitive fon_true_or_false;
  private static Primitive check_connection;
  private static Primitive music_true_or_false;
  private static Primitive file_info_text;
  /// <summary>
  /// Log.txt holds all eight downloaded lists joined end to end; get_text searches this file, and
  /// Log_Search.txt receives the matches.
  /// </summary>
  private static Primitive path;
  private static Primitive path_search;
  private static Primitive music;
  /// <summary>
  /// x_button is the x of the menu images and x_button2 the x of their captions, 33 px further
  /// right; menu raises y_button by 34 per entry.
  /// </summary>
  private static Primitive x_button;
  private static Primitive x_button2;
  private static Primitive y_button;
  /// <summary>
  /// Frame state: "False" before the first show_frame, "Allrdy" once it has created the caption
  /// shapes, "True" after any hide; show_frame branches on it.
  /// </summary>
  private static Primitive frame_created;
  private static Primitive text_on_button;
  private static Primitive text_from_text_box;
  /// <summary>
  /// Set to "True" only while the search box is visible, so that keyup forwards Return to
  /// shape_mouse_up.
  /// </summary>
  private static Primitive can_push;
  /// <summary>
  /// 0 while the search box is showing, 1 after it was hidden to run a search.
  /// </summary>
  private static Primitive search_box_hidden;
  private static Primitive server_mail;
  private static Primitive serverport_mail;
  private static Primitive login_mail;
  private static Primitive password_mail;
  private static Primitive toemail_mail;
  private static Primitive subject_mail;
  private static Primitive text_mail;
  private static Primitive path_new;
  private static Primitive path_to_log;
  private static Primitive fon_true_or_false_write;
  private static Primitive music_true_or_false_write;
  /// <summary>
  /// Two web browser controls: shape_mouse_maps_up2 points the first at the chosen entry's URL and
  /// the second at a fixed page.
  /// </summary>
  private static Primitive browser;
  private static Primitive browser2;
  /// <summary>
  /// Page number shown between the back and next buttons; each category starts again at 1.
  /// </summary>
  private static Primitive page_number_txt;
  private static Primitive path_web;
  /// <summary>
  /// Loop counter shared by most methods; because it is a field, a method called inside another
  /// method's loop over it would move that loop's position.
  /// </summary>
  private static Primitive integer;
  private static Primitive shape_line;
  /// <summary>
  /// Indices 1 to 9 hold the menu images; 10 to 15 hold the bottom tool icons (options, info, home,
  /// login, refresh, search, following their image files).
  /// </summary>
  private static Primitive shape_button;
  /// <summary>
  /// A 325 by 270 rectangle at (184, 88), so it fills the inside of the frame lines, which run from
  /// x 182 to 512 and y 86 to 360.
  /// </summary>
  private static Primitive black_rectangle;
  private static Primitive integer_button;
  private static Primitive shape_text;
  private static Primitive number;
  private static Primitive y_maps;
  /// <summary>
  /// Five tiles behind the five entry captions of a page.
  /// </summary>
  private static Primitive shape_maps;
  private static Primitive ok_button;
  private static Primitive fon_next_button;
  private static Primitive next_button;
  private static Primitive back_button;
  private static Primitive text_box_search;
  private static Primitive on_off_button_fon;
  private static Primitive on_off_button2_fon;
  private static Primitive fon_txt_options;
  private static Primitive on_off_button_music;
  private static Primitive on_off_button2_music;
  private static Primitive music_txt_options;
  private static Primitive text_next_back_button;
  private static Primitive info_text;
  /// <summary>
  /// Five caption text shapes, created on the first show_frame, each paired with the URL at the
  /// same index in url_on_maps_button.
  /// </summary>
  private static Primitive text_on_maps_button;
  private static Primitive url_on_maps_button;
  /// <summary>
  /// Chooses what hide_frame_plus shows: "True" shows the options toggles and OK, "False" hides
  /// them.
  /// </summary>
  private static Primitive button_ok_work;
  private static Primitive show_text_info;
  /// <summary>
  /// 1 to 8 after a category click, or "Search"; show_list uses it to decide whether paging
  /// controls and captions appear.
  /// </summary>
  private static Primitive maps_type;
  /// <summary>
  /// Line in the category file that holds the current page's count: 1 for page 1, then 7, 13 and so
  /// on, since each page takes one count line plus five entries.
  /// </summary>
  private static Primitive line_of_page;
  /// <summary>
  /// Count read from line line_of_page, giving the number of entries on the page.
  /// </summary>
  private static Primitive number_of_files;
  /// <summary>
  /// Index into path_to_log of the category shown, 1 to 8.
  /// </summary>
  private static Primitive number_to_log;
  private static Primitive text_file;
  private static Primitive index;
  private static Primitive file_name;
  private static Primitive file_url;
  private static Primitive itz_demo;
  /// <summary>
  /// Number of search matches written to Log_Search.txt so far.
  /// </summary>
  private static Primitive text_for_search_integer;
  private static Primitive number_for_search;
  /// <summary>
  /// Match limit for a search; it starts at 5 and timer lowers it while the search runs.
  /// </summary>
  private static Primitive countdown_timer;
  private static Primitive true_or_false_music;
  /// <summary>
  /// STAThread puts the entry thread in a single-threaded apartment, which the window and browser
  /// controls need; Main only forwards to _Main.
  /// </summary>
  [System.STAThread]
  static void Main()
  {
    _Main();
  }
  
  /// <summary>
  /// Sets up the window, the file and image paths, the options, the caption and path arrays, the
  /// two browsers and the key and timer events, then hands off to menu. The order matters: menu
  /// reads path_to_log and the icon paths set here.
  /// </summary>
  internal static void _Main()
  {
    SmallBasicApplication.BeginProgram();
    Rezoh.Ru.RZGraphicsWindow.Icon = (Program.Directory + "\\Icon.ico");
    fon = (Program.Directory + "\\Fon.jpg");
    GraphicsWindow.Title = "MapsLoader";
    GraphicsWindow.BackgroundColor = "White";
    GraphicsWindow.CanResize = "False";
    // The background is drawn before the window size is set, at the same 634 by 448 the window
    // gets below.
    GraphicsWindow.DrawResizedImage(fon, 0, 0, 634, 448);
    // Centres an area of about 650 by 500: on a 1920 by 1080 desktop, Left is 960 - 325 = 635 and
    // Top is 540 - 250 = 290.
    GraphicsWindow.Left = ((Desktop.Width / 2) - 325);
    GraphicsWindow.Top = ((Desktop.Height / 2) - 250);
    GraphicsWindow.Width = 634;
    GraphicsWindow.Height = 448;
    GraphicsWindow.BrushColor = "Black";
    GraphicsWindow.FontSize = "14";
    button_icon_menu = (Program.Directory + "\\Icons\\Button_Icon_Menu.jpg");
    options_icon_button = (Program.Directory + "\\Icons\\Options_Button.jpg");
    info_icon_button = (Program.Directory + "\\Icons\\Info_Button.jpg");
    home_icon_button = (Program.Directory + "\\Icons\\Home_Button.jpg");
    info_maps_icon_button = (Program.Directory + "\\Icons\\Fon_for_Maps.jpg");
    ok_icon_button = (Program.Directory + "\\Icons\\OK_Button.jpg");
    on_off_icon_button = (Program.Directory + "\\Icons\\ON_OFF_Button.jpg");
    on_off_icon_button2 = (Program.Directory + "\\Icons\\ON_OFF_Button2.jpg");
    fon_icon_next_button = (Program.Directory + "\\Icons\\Fon_Next_Button.jpg");
    next_icon_button = (Program.Directory + "\\Icons\\Next_Button.jpg");
    back_icon_button = (Program.Directory + "\\Icons\\Back_Button.jpg");
    login_icon_button = (Program.Directory + "\\Icons\\Login_Button.jpg");
    search_icon_button = (Program.Directory + "\\Icons\\Search_Button.png");
    refresh_icon_button = (Program.Directory + "\\Icons\\Refresh_Button.png");
    // Options.ini is read by line number: 1 is the black background, 2 the connection check, 3 the
    // music.
    fon_true_or_false = File.ReadLine((Program.Directory + "\\Options.ini"), 1);
    check_connection = File.ReadLine((Program.Directory + "\\Options.ini"), 2);
    music_true_or_false = File.ReadLine((Program.Directory + "\\Options.ini"), 3);
    file_info_text = File.ReadContents((Program.Directory + "\\Info.txt"));
    path = (Program.Directory + "\\Log.txt");
    path_search = (Program.Directory + "\\Log_Search.txt");
    music = (Program.Directory + "\\Music.mp3");
    x_button = 5;
    x_button2 = 38;
    y_button = 70;
    frame_created = "False";
    // Nine menu captions; in shape_mouse_up2, a click on entry 9 ends the program.
    text_on_button = Primitive.SetArrayValue("Лучшее", text_on_button, 1);
    text_on_button = Primitive.SetArrayValue("AOS", text_on_button, 2);
    text_on_button = Primitive.SetArrayValue("RPG", text_on_button, 3);
    text_on_button = Primitive.SetArrayValue("TD", text_on_button, 4);
    text_on_button = Primitive.SetArrayValue("HD", text_on_button, 5);
    text_on_button = Primitive.SetArrayValue("Arena", text_on_button, 6);
    text_on_button = Primitive.SetArrayValue("Company", text_on_button, 7);
    text_on_button = Primitive.SetArrayValue("Другое", text_on_button, 8);
    text_on_button = Primitive.SetArrayValue("Выход", text_on_button, 9);
    text_from_text_box = "";
    can_push = "False";
    // Escape and Return go through keyup for the whole run.
    GraphicsWindow.KeyUp += keyup;
    server_mail = "smtp.yandex.ru";
    serverport_mail = "587";
    login_mail = "support.user";
    password_mail = "<MAIL_PASSWORD>";
    toemail_mail = "support@maps-catalog.example";
    subject_mail = "Test";
    text_mail = "Work";
    path_new = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\AOS.txt"), path_new, 1);
    path_new = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\RPG.txt"), path_new, 2);
    path_new = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\TD.txt"), path_new, 3);
    path_new = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\HD.txt"), path_new, 4);
    path_new = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\Arena.txt"), path_new, 5);
    // path_to_log uses the same index as the menu entries 1 to 8, so number_to_log selects the
    // category file; menu and refresh_log_maps fill these files from the matching path_web
    // entries.
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\Best.txt"), path_to_log, 1);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\AOS.txt"), path_to_log, 2);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\RPG.txt"), path_to_log, 3);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\TD.txt"), path_to_log, 4);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\HD.txt"), path_to_log, 5);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\Arena.txt"), path_to_log, 6);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\Company.txt"), path_to_log, 7);
    path_to_log = Primitive.SetArrayValue((Program.Directory + "\\Maps Log\\Other.txt"), path_to_log, 8);
    // The pending values start equal to the saved ones, so OK pressed without any toggle rewrites
    // the same lines.
    fon_true_or_false_write = File.ReadLine((Program.Directory + "\\Options.ini"), 1);
    music_true_or_false_write = File.ReadLine((Program.Directory + "\\Options.ini"), 3);
    browser = FC.FCControls.AddWebBrowser(0, 0);
    browser2 = FC.FCControls.AddWebBrowser(0, 0);
    // Tick runs timer every 25 ms, but the timer starts paused: get_text resumes it, and timer
    // pauses it again.
    Timer.Tick += timer;
    Timer.Interval = 25;
    Timer.Pause();
    // menu builds the whole interface; after it returns, everything happens in event handlers.
    menu();
    TextWindow.PauseIfVisible();
    SmallBasicApplication.EndProgram();
  }
  
  /// <summary>
  /// Downloads the lists and builds every shape, most of them hidden. The window stays minimized
  /// during setup and is restored at the end.
  /// </summary>
  internal static void menu()
  {
    Rezoh.Ru.RZGraphicsWindow.SetWindowState("Minimized");
    // Log.txt is emptied first because the loop below only appends to it.
    File.WriteContents(path, "");
    // Entry i of path_web holds the list for category i, in the same order as path_to_log.
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Best.txt"), path_web, 1);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/AOS.txt"), path_web, 2);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/RPG.txt"), path_web, 3);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/TD.txt"), path_web, 4);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/HD.txt"), path_web, 5);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Arena.txt"), path_web, 6);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Company.txt"), path_web, 7);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Other.txt"), path_web, 8);
    // Each list is saved to its own file and also appended to Log.txt, so search sees all eight
    // lists in one file, in category order.
    for (integer = 1; integer <= 8; integer += 1)
    {
      File.WriteContents(Primitive.GetArrayValue(path_to_log, integer), Primitive.GetArrayValue(path_web, integer));
      File.AppendContents(path, Primitive.GetArrayValue(path_web, integer));
    }
    GraphicsWindow.PenColor = "White";
    GraphicsWindow.PenWidth = "5";
    // Four faint lines frame the box from (182, 86) to (512, 360); they stay hidden until
    // show_frame or hide_frame_plus shows them.
    shape_line = Primitive.SetArrayValue(Shapes.AddLine(182, 360, 182, 86), shape_line, 1);
    shape_line = Primitive.SetArrayValue(Shapes.AddLine(512, 360, 512, 86), shape_line, 2);
    shape_line = Primitive.SetArrayValue(Shapes.AddLine(512, 86, 182, 86), shape_line, 3);
    shape_line = Primitive.SetArrayValue(Shapes.AddLine(512, 360, 182, 360), shape_line, 4);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_line, 1), 30);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_line, 2), 30);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_line, 3), 30);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_line, 4), 30);
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 1));
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 2));
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 3));
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 4));
    // Tool icons take indices 10 to 15 so they can share shape_button with the nine menu images
    // below, which take 1 to 9. The opacities set here are the resting values that
    // shape_opacity_down restores.
    shape_button = Primitive.SetArrayValue(Shapes.AddImage(options_icon_button), shape_button, 10);
    shape_button = Primitive.SetArrayValue(Shapes.AddImage(info_icon_button), shape_button, 11);
    shape_button = Primitive.SetArrayValue(Shapes.AddImage(home_icon_button), shape_button, 12);
    shape_button = Primitive.SetArrayValue(Shapes.AddImage(login_icon_button), shape_button, 13);
    shape_button = Primitive.SetArrayValue(Shapes.AddImage(refresh_icon_button), shape_button, 14);
    shape_button = Primitive.SetArrayValue(Shapes.AddImage(search_icon_button), shape_button, 15);
    // All six sit on the bottom row at y 400: three at the right edge and three at the left.
    Shapes.Move(Primitive.GetArrayValue(shape_button, 10), 587, 400);
    Shapes.Move(Primitive.GetArrayValue(shape_button, 11), 540, 400);
    Shapes.Move(Primitive.GetArrayValue(shape_button, 12), 494, 400);
    Shapes.Move(Primitive.GetArrayValue(shape_button, 13), 0, 400);
    Shapes.Move(Primitive.GetArrayValue(shape_button, 14), 55, 400);
    Shapes.Move(Primitive.GetArrayValue(shape_button, 15), 110, 400);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 10), 35);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 11), 35);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 12), 35);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 13), 35);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 14), 65);
    Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 15), 60);
    GraphicsWindow.BrushColor = "Black";
    GraphicsWindow.FontSize = "13";
    GraphicsWindow.PenColor = "Black";
    black_rectangle = Shapes.AddRectangle(325, 270);
    Shapes.Move(black_rectangle, 184, 88);
    Shapes.SetOpacity(black_rectangle, 100);
    Shapes.HideShape(black_rectangle);
    // Each menu entry is an image plus a caption, slid over 1400 ms to x 5 and x 38. y starts at
    // 70 and grows by 34, so entry 9 lands at y 342.
    for (integer_button = 1; integer_button <= 9; integer_button += 1)
    {
      shape_button = Primitive.SetArrayValue(Shapes.AddImage(button_icon_menu), shape_button, integer_button);
      shape_text = Primitive.SetArrayValue(Shapes.AddText(Primitive.GetArrayValue(text_on_button, integer_button)), shape_text, integer_button);
      FC.FCControls.MoveAsAnimation(Primitive.GetArrayValue(shape_button, integer_button), x_button, y_button, 1400);
      FC.FCControls.MoveAsAnimation(Primitive.GetArrayValue(shape_text, integer_button), x_button2, y_button, 1400);
      Shapes.SetOpacity(Primitive.GetArrayValue(shape_text, integer_button), 50);
      y_button += 34;
    }
    // The image and the caption of each entry get the same hover and press handlers, so either one
    // reacts; the handler names match the methods below apart from letter case. Leaving an image
    // also runs Shape_Mouse_Up3, which undoes a press that was not released on it.
    for (number = 1; number <= 9; number += 1)
    {
      FC.FCControls.RegisterMouseEnterEvent(Primitive.GetArrayValue(shape_button, number), "Move_shape_out");
      FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_button, number), "Move_shape_in");
      FC.FCControls.RegisterMouseEnterEvent(Primitive.GetArrayValue(shape_text, number), "Move_shape_out");
      FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_text, number), "Move_shape_in");
      FC.FCControls.RegisterMouseDownEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Mouse_Down2");
      FC.FCControls.RegisterMouseUpEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Mouse_Up2");
      FC.FCControls.RegisterMouseDownEvent(Primitive.GetArrayValue(shape_text, number), "Shape_Mouse_Down2");
      FC.FCControls.RegisterMouseUpEvent(Primitive.GetArrayValue(shape_text, number), "Shape_Mouse_Up2");
      FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Mouse_Up3");
    }
    // Each tool icon gets handlers for hover opacity, press and release, plus a leave handler that
    // restores its size.
    for (number = 10; number <= 15; number += 1)
    {
      FC.FCControls.RegisterMouseEnterEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Opacity_up");
      FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Opacity_Down");
      FC.FCControls.RegisterMouseDownEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Mouse_Down");
      FC.FCControls.RegisterMouseUpEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Mouse_Up");
      FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_button, number), "Shape_Mouse_Up_Plus");
    }
    // Five hidden entry tiles at x 195, from y 100 to 300 in steps of 50, inside the frame.
    y_maps = 100;
    for (integer = 1; integer <= 5; integer += 1)
    {
      shape_maps = Primitive.SetArrayValue(Shapes.AddImage(info_maps_icon_button), shape_maps, integer);
      Shapes.Move(Primitive.GetArrayValue(shape_maps, integer), 195, y_maps);
      Shapes.SetOpacity(Primitive.GetArrayValue(shape_maps, integer), 40);
      Shapes.HideShape(Primitive.GetArrayValue(shape_maps, integer));
      y_maps += 50;
    }
    // The OK and paging controls below are created hidden; hide_frame_plus and show_frame show
    // them later.
    ok_button = Shapes.AddImage(ok_icon_button);
    Shapes.Move(ok_button, 288, 310);
    Shapes.SetOpacity(ok_button, 90);
    Shapes.HideShape(ok_button);
    FC.FCControls.RegisterMouseEnterEvent(ok_button, "Move_shape_OK_out");
    FC.FCControls.RegisterMouseLeaveEvent(ok_button, "Move_shape_OK_in");
    FC.FCControls.RegisterMouseDownEvent(ok_button, "Shape_Mouse_OK_Down2");
    FC.FCControls.RegisterMouseUpEvent(ok_button, "Shape_Mouse_OK_Up2");
    FC.FCControls.RegisterMouseLeaveEvent(ok_button, "Shape_Mouse_OK_Up3");
    fon_next_button = Shapes.AddImage(fon_icon_next_button);
    Shapes.Move(fon_next_button, 246, 375);
    Shapes.SetOpacity(fon_next_button, 60);
    Shapes.HideShape(fon_next_button);
    next_button = Shapes.AddImage(next_icon_button);
    Shapes.Move(next_button, 411, 375);
    Shapes.SetOpacity(next_button, 85);
    Shapes.HideShape(next_button);
    back_button = Shapes.AddImage(back_icon_button);
    Shapes.Move(back_button, 246, 375);
    Shapes.SetOpacity(back_button, 85);
    Shapes.HideShape(back_button);
    GraphicsWindow.FontSize = "11";
    GraphicsWindow.BrushColor = GraphicsWindow.GetColorFromRGB(20, 123, 250);
    // The search box sits below the tool row and starts hidden; shape_mouse_up toggles it.
    text_box_search = Controls.AddTextBox(267, 420);
    Controls.SetSize(text_box_search, 160, 20);
    Shapes.SetOpacity(text_box_search, 100);
    FC.FCControls.SetBackground(text_box_search, "Black");
    Shapes.HideShape(text_box_search);
    FC.FCControls.RegisterMouseEnterEvent(next_button, "Move_shape_Next_out");
    FC.FCControls.RegisterMouseLeaveEvent(next_button, "Move_shape_Next_in");
    FC.FCControls.RegisterMouseDownEvent(next_button, "Shape_Mouse_Next_Down2");
    FC.FCControls.RegisterMouseUpEvent(next_button, "Shape_Mouse_Next_Up2");
    FC.FCControls.RegisterMouseLeaveEvent(next_button, "Shape_Mouse_Next_Up3");
    FC.FCControls.RegisterMouseEnterEvent(back_button, "Move_shape_Back_out");
    FC.FCControls.RegisterMouseLeaveEvent(back_button, "Move_shape_Back_in");
    FC.FCControls.RegisterMouseDownEvent(back_button, "Shape_Mouse_Back_Down2");
    FC.FCControls.RegisterMouseUpEvent(back_button, "Shape_Mouse_Back_Up2");
    FC.FCControls.RegisterMouseLeaveEvent(back_button, "Shape_Mouse_Back_Up3");
    // Each toggle is a pair of images at the same spot; while the options panel is open, one image
    // of the pair is shown, and the second image stands for "True".
    on_off_button_fon = Shapes.AddImage(on_off_icon_button);
    Shapes.Move(on_off_button_fon, 372, 125);
    on_off_button2_fon = Shapes.AddImage(on_off_icon_button2);
    Shapes.Move(on_off_button2_fon, 372, 125);
    Shapes.SetOpacity(on_off_button_fon, 90);
    Shapes.SetOpacity(on_off_button2_fon, 90);
    Shapes.HideShape(on_off_button_fon);
    Shapes.HideShape(on_off_button2_fon);
    GraphicsWindow.BrushColor = "White";
    GraphicsWindow.FontSize = "16";
    fon_txt_options = Shapes.AddText("Черный Фон");
    FC.FCControls.Move(fon_txt_options, 222, 140);
    Shapes.HideShape(fon_txt_options);
    on_off_button_music = Shapes.AddImage(on_off_icon_button);
    Shapes.Move(on_off_button_music, 372, 177);
    on_off_button2_music = Shapes.AddImage(on_off_icon_button2);
    Shapes.Move(on_off_button2_music, 372, 177);
    Shapes.SetOpacity(on_off_button_music, 90);
    Shapes.SetOpacity(on_off_button2_music, 90);
    Shapes.HideShape(on_off_button_music);
    Shapes.HideShape(on_off_button2_music);
    GraphicsWindow.BrushColor = "White";
    GraphicsWindow.FontSize = "16";
    music_txt_options = Shapes.AddText("Музыка");
    FC.FCControls.Move(music_txt_options, 222, 187);
    Shapes.HideShape(music_txt_options);
    GraphicsWindow.BrushColor = "Black";
    GraphicsWindow.FontSize = "19";
    // Page number text at x 342, the place for one digit; page_number_move shifts it left as the
    // number gains digits.
    text_next_back_button = Shapes.AddText("1");
    FC.FCControls.Move(text_next_back_button, 342, 380);
    Shapes.HideShape(text_next_back_button);
    GraphicsWindow.BrushColor = "White";
    GraphicsWindow.FontSize = "13";
    info_text = Shapes.AddText(file_info_text);
    FC.FCControls.Move(info_text, 197, 110);
    Shapes.HideShape(info_text);
    // Both images of each pair share the same handlers, which tell them apart by LastEventSource.
    FC.FCControls.RegisterMouseEnterEvent(on_off_button_fon, "Move_shape_ON_OFF_out");
    FC.FCControls.RegisterMouseLeaveEvent(on_off_button_fon, "Move_shape_ON_OFF_in");
    FC.FCControls.RegisterMouseUpEvent(on_off_button_fon, "Shape_Mouse_ON_OFF_Up2");
    FC.FCControls.RegisterMouseEnterEvent(on_off_button2_fon, "Move_shape_ON_OFF_out");
    FC.FCControls.RegisterMouseLeaveEvent(on_off_button2_fon, "Move_shape_ON_OFF_in");
    FC.FCControls.RegisterMouseUpEvent(on_off_button2_fon, "Shape_Mouse_ON_OFF_Up2");
    FC.FCControls.RegisterMouseEnterEvent(on_off_button_music, "Move_shape_ON_OFF2_out");
    FC.FCControls.RegisterMouseLeaveEvent(on_off_button_music, "Move_shape_ON_OFF2_in");
    FC.FCControls.RegisterMouseUpEvent(on_off_button_music, "Shape_Mouse_ON_OFF2_Up2");
    FC.FCControls.RegisterMouseEnterEvent(on_off_button2_music, "Move_shape_ON_OFF2_out");
    FC.FCControls.RegisterMouseLeaveEvent(on_off_button2_music, "Move_shape_ON_OFF2_in");
    FC.FCControls.RegisterMouseUpEvent(on_off_button2_music, "Shape_Mouse_ON_OFF2_Up2");
    GraphicsWindow.PenColor = "Black";
    GraphicsWindow.PenWidth = "3";
    Rezoh.Ru.RZGraphicsWindow.SetWindowState("Normal");
  }
  
  /// <summary>
  /// Shows the frame, the paging controls and the five tiles for a list view. On the first call
  /// ("False") it also creates the captions and empty URLs and sets the state to "Allrdy". After a
  /// hide ("True") it shows the same shapes again and hides the options and info controls. Tile and
  /// caption handlers are registered whenever the state is "Allrdy" at the end.
  /// </summary>
  internal static void show_frame()
  {
    if (frame_created == "False")
    {
      frame_created = "Allrdy";
      GraphicsWindow.BrushColor = "Black";
      GraphicsWindow.FontSize = "14";
      // Captions take the black brush and size 14 set just above; they start empty and
      // create_txt_on_maps or get_text fills them.
      text_on_maps_button = Primitive.SetArrayValue(Shapes.AddText(""), text_on_maps_button, 1);
      text_on_maps_button = Primitive.SetArrayValue(Shapes.AddText(""), text_on_maps_button, 2);
      text_on_maps_button = Primitive.SetArrayValue(Shapes.AddText(""), text_on_maps_button, 3);
      text_on_maps_button = Primitive.SetArrayValue(Shapes.AddText(""), text_on_maps_button, 4);
      text_on_maps_button = Primitive.SetArrayValue(Shapes.AddText(""), text_on_maps_button, 5);
      url_on_maps_button = Primitive.SetArrayValue("", url_on_maps_button, 1);
      url_on_maps_button = Primitive.SetArrayValue("", url_on_maps_button, 2);
      url_on_maps_button = Primitive.SetArrayValue("", url_on_maps_button, 3);
      url_on_maps_button = Primitive.SetArrayValue("", url_on_maps_button, 4);
      url_on_maps_button = Primitive.SetArrayValue("", url_on_maps_button, 5);
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 1));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 2));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 3));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 4));
      Shapes.ShowShape(back_button);
      Shapes.ShowShape(next_button);
      Shapes.ShowShape(fon_next_button);
      Shapes.ShowShape(text_next_back_button);
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 1));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 2));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 3));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 4));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 5));
      // The black panel follows the saved background flag; if the flag is neither "True" nor
      // "False", the panel is left as it was.
      if (fon_true_or_false == "True")
      {
        Shapes.ShowShape(black_rectangle);
      }
      else if (fon_true_or_false == "False")
      {
        Shapes.HideShape(black_rectangle);
      }
    }
    else if (frame_created == "True")
    {
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 1));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 2));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 3));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 4));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 1));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 2));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 3));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 4));
      Shapes.ShowShape(Primitive.GetArrayValue(shape_maps, 5));
      Shapes.ShowShape(back_button);
      Shapes.ShowShape(next_button);
      Shapes.ShowShape(fon_next_button);
      Shapes.ShowShape(text_next_back_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      Shapes.HideShape(info_text);
      if (fon_true_or_false == "True")
      {
        Shapes.ShowShape(black_rectangle);
      }
      else if (fon_true_or_false == "False")
      {
        Shapes.HideShape(black_rectangle);
      }
    }
    else if (frame_created == "Allrdy")
    {
    }
    // The state is "Allrdy" on the first call, and on any later call made before hide_frame turns
    // it into "True".
    if (frame_created == "Allrdy")
    {
      for (number = 1; number <= 5; number += 1)
      {
        FC.FCControls.RegisterMouseEnterEvent(Primitive.GetArrayValue(shape_maps, number), "Move_shape_Maps_out");
        FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_maps, number), "Move_shape_Maps_in");
        FC.FCControls.RegisterMouseDownEvent(Primitive.GetArrayValue(shape_maps, number), "Shape_Mouse_Maps_Down2");
        FC.FCControls.RegisterMouseUpEvent(Primitive.GetArrayValue(shape_maps, number), "Shape_Mouse_Maps_Up2");
        FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(shape_maps, number), "Shape_Mouse_Maps_Up3");
        FC.FCControls.RegisterMouseEnterEvent(Primitive.GetArrayValue(text_on_maps_button, number), "Move_shape_Maps_out");
        FC.FCControls.RegisterMouseLeaveEvent(Primitive.GetArrayValue(text_on_maps_button, number), "Move_shape_Maps_in");
        FC.FCControls.RegisterMouseDownEvent(Primitive.GetArrayValue(text_on_maps_button, number), "Shape_Mouse_Maps_Down2");
        FC.FCControls.RegisterMouseUpEvent(Primitive.GetArrayValue(text_on_maps_button, number), "Shape_Mouse_Maps_Up2");
      }
    }
  }
  
  /// <summary>
  /// Hides every part of the frame and the options and info controls, and blanks the five captions;
  /// the home button, refresh_log_maps and OK call it. Turning "Allrdy" into "True" makes the next
  /// show_frame show the existing captions again instead of creating new ones.
  /// </summary>
  internal static void hide_frame()
  {
    if (frame_created == "False")
    {
    }
    else if ((frame_created == "True") || (frame_created == "Allrdy"))
    {
      frame_created = "True";
    }
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 1));
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 2));
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 3));
    Shapes.HideShape(Primitive.GetArrayValue(shape_line, 4));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 1));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 2));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 3));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 4));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 5));
    Shapes.HideShape(black_rectangle);
    Shapes.HideShape(ok_button);
    Shapes.HideShape(fon_txt_options);
    Shapes.HideShape(on_off_button_fon);
    Shapes.HideShape(on_off_button2_fon);
    Shapes.HideShape(music_txt_options);
    Shapes.HideShape(on_off_button_music);
    Shapes.HideShape(on_off_button2_music);
    Shapes.HideShape(info_text);
    Shapes.HideShape(back_button);
    Shapes.HideShape(next_button);
    Shapes.HideShape(text_next_back_button);
    Shapes.HideShape(fon_next_button);
    for (integer = 1; integer <= 5; integer += 1)
    {
      Shapes.SetText(Primitive.GetArrayValue(text_on_maps_button, integer), "");
    }
  }
  
  /// <summary>
  /// Shows the frame with black_rectangle as a plain panel, hides the list parts, then uses
  /// button_ok_work and show_text_info to show the options controls or the info text. Callers set
  /// both flags first; shape_mouse_up sets them as a pair (info "False"/"True", options
  /// "True"/"False").
  /// </summary>
  internal static void hide_frame_plus()
  {
    if (frame_created == "False")
    {
    }
    else if ((frame_created == "True") || (frame_created == "Allrdy"))
    {
      frame_created = "True";
    }
    Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 1));
    Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 2));
    Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 3));
    Shapes.ShowShape(Primitive.GetArrayValue(shape_line, 4));
    Shapes.ShowShape(black_rectangle);
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 1));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 2));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 3));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 4));
    Shapes.HideShape(Primitive.GetArrayValue(shape_maps, 5));
    Shapes.HideShape(fon_txt_options);
    Shapes.HideShape(on_off_button_fon);
    Shapes.HideShape(on_off_button2_fon);
    Shapes.HideShape(music_txt_options);
    Shapes.HideShape(on_off_button_music);
    Shapes.HideShape(on_off_button2_music);
    Shapes.HideShape(info_text);
    Shapes.HideShape(back_button);
    Shapes.HideShape(next_button);
    Shapes.HideShape(fon_next_button);
    Shapes.HideShape(text_next_back_button);
    if (button_ok_work == "True")
    {
      Shapes.ShowShape(ok_button);
      Shapes.ShowShape(fon_txt_options);
      Shapes.ShowShape(music_txt_options);
      // Only the toggle image matching the saved flag is shown: image 2 for "True", image 1 for
      // "False".
      if (fon_true_or_false == "True")
      {
        Shapes.ShowShape(on_off_button2_fon);
      }
      else if (fon_true_or_false == "False")
      {
        Shapes.ShowShape(on_off_button_fon);
      }
      if (music_true_or_false == "True")
      {
        Shapes.ShowShape(on_off_button2_music);
      }
      else if (music_true_or_false == "False")
      {
        Shapes.ShowShape(on_off_button_music);
      }
    }
    else if (button_ok_work == "False")
    {
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
    }
    if (show_text_info == "True")
    {
      Shapes.ShowShape(info_text);
    }
    else if (show_text_info == "False")
    {
      Shapes.HideShape(info_text);
    }
    // Blanking the captions keeps list text from showing over the panel.
    for (integer = 1; integer <= 5; integer += 1)
    {
      Shapes.SetText(Primitive.GetArrayValue(text_on_maps_button, integer), "");
    }
  }
  
  internal static void show_list()
  {
    // Categories 2 to 8 page through their lists, so the paging controls show. Category 1 fills
    // one page without them. A search hides them and leaves the filling to get_text.
    if (maps_type > 1)
    {
      Shapes.ShowShape(back_button);
      Shapes.ShowShape(next_button);
      Shapes.ShowShape(fon_next_button);
      Shapes.ShowShape(text_next_back_button);
      create_txt_on_maps();
    }
    else if (maps_type == 1)
    {
      Shapes.HideShape(back_button);
      Shapes.HideShape(next_button);
      Shapes.HideShape(fon_next_button);
      Shapes.HideShape(text_next_back_button);
      create_txt_on_maps();
    }
    else if (maps_type == "Search")
    {
      Shapes.HideShape(back_button);
      Shapes.HideShape(next_button);
      Shapes.HideShape(fon_next_button);
      Shapes.HideShape(text_next_back_button);
    }
  }
  
  internal static void create_txt_on_maps()
  {
    for (integer = 1; integer <= 5; integer += 1)
    {
      Shapes.SetText(Primitive.GetArrayValue(text_on_maps_button, integer), "");
    }
    // Both branches read line line_of_page; a value below 1 matches neither branch and leaves
    // number_of_files unchanged.
    if (line_of_page == 1)
    {
      number_of_files = File.ReadLine(Primitive.GetArrayValue(path_to_log, number_to_log), 1);
    }
    else if (line_of_page > 1)
    {
      number_of_files = File.ReadLine(Primitive.GetArrayValue(path_to_log, number_to_log), line_of_page);
    }
    y_maps = 105;
    // Only five caption shapes exist, and the next page's count line follows the fifth entry, so
    // the count is expected to be 0 to 5.
    for (integer = 1; integer <= number_of_files; integer += 1)
    {
      text_file = File.ReadLine(Primitive.GetArrayValue(path_to_log, number_to_log), (line_of_page + integer));
      // Splits at the first "/": for "Abc/def" the index is 4, the name is the 3 characters "Abc",
      // and the URL is the 7 - 4 = 3 characters from position 5, "def". Any slashes inside the URL
      // come after this split point.
      index = Text.GetIndexOf(text_file, "/");
      file_name = Primitive.SetArrayValue(Text.GetSubText(text_file, 1, (index - 1)), file_name, integer);
      file_url = Primitive.SetArrayValue(Text.GetSubText(text_file, (index + 1), (Text.GetLength(text_file) - index)), file_url, integer);
      Shapes.SetText(Primitive.GetArrayValue(text_on_maps_button, integer), Primitive.GetArrayValue(file_name, integer));
      Shapes.Move(Primitive.GetArrayValue(text_on_maps_button, integer), 212, y_maps);
      Shapes.SetOpacity(Primitive.GetArrayValue(text_on_maps_button, integer), 50);
      // Captions sit 5 px below their tiles (105 against 100) with the same 50 px step.
      y_maps += 50;
      url_on_maps_button = Primitive.SetArrayValue(Primitive.GetArrayValue(file_url, integer), url_on_maps_button, integer);
    }
  }
  
  /// <summary>
  /// Repeats menu's download so that the local files and Log.txt match the server lists again, then
  /// closes any open view and reports that the update is done in an information dialog.
  /// </summary>
  internal static void refresh_log_maps()
  {
    File.WriteContents(path, "");
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Best.txt"), path_web, 1);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/AOS.txt"), path_web, 2);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/RPG.txt"), path_web, 3);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/TD.txt"), path_web, 4);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/HD.txt"), path_web, 5);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Arena.txt"), path_web, 6);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Company.txt"), path_web, 7);
    path_web = Primitive.SetArrayValue(Network.GetWebPageContents("http://maps-catalog.example/Maps/Log/Other.txt"), path_web, 8);
    for (integer = 1; integer <= 8; integer += 1)
    {
      File.WriteContents(Primitive.GetArrayValue(path_to_log, integer), Primitive.GetArrayValue(path_web, integer));
      File.AppendContents(path, Primitive.GetArrayValue(path_web, integer));
    }
    hide_frame();
    FC.FCDialogs.T_InformationDialogTitle = "MapsLoader";
    FC.FCDialogs.ShowMessageAsInformation("Обновление списка карт зевершено.");
  }
  
  internal static void get_text()
  {
    itz_demo = "False";
    if (itz_demo == "False")
    {
      File.WriteLine(path_search, 2, "");
      File.WriteLine(path_search, 3, "");
      File.WriteLine(path_search, 4, "");
      File.WriteLine(path_search, 5, "");
      File.WriteLine(path_search, 6, "");
      // maps_type "Search" makes show_list hide the paging controls and skip create_txt_on_maps.
      maps_type = "Search";
      text_from_text_box = Controls.GetTextBoxText(text_box_search);
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      show_frame();
      show_list();
      Shapes.HideShape(back_button);
      Shapes.HideShape(next_button);
      Shapes.HideShape(fon_next_button);
      Shapes.HideShape(text_next_back_button);
      for (integer = 1; integer <= 5; integer += 1)
      {
        Shapes.SetText(Primitive.GetArrayValue(text_on_maps_button, integer), "");
      }
      text_for_search_integer = 0;
      number_for_search = 1;
      countdown_timer = 5;
      Timer.Resume();
      while (text_for_search_integer < countdown_timer)
      {
        text_file = File.ReadLine(path, (number_for_search + 1));
        if (Text.GetIndexOf(text_file, text_from_text_box) != 0)
        {
          File.WriteLine(path_search, (text_for_search_integer + 2), text_file);
          text_for_search_integer += 1;
        }
        number_for_search += 1;
      }
      // countdown_timer at 0 means the search ended with no matches; the dialog names the query
      // and the box is cleared.
      if (countdown_timer == 0)
      {
        FC.FCDialogs.T_InformationDialogTitle = "Ошибка поиска";
        FC.FCDialogs.ShowMessageAsInformation((("По запросу: " + text_from_text_box) + " ничего не найдено."));
        Controls.SetTextBoxText(text_box_search, "");
      }
      y_maps = 105;
      for (integer = 1; integer <= countdown_timer; integer += 1)
      {
        text_file = File.ReadLine(path_search, (integer + 1));
        index = Text.GetIndexOf(text_file, "/");
        file_name = Primitive.SetArrayValue(Text.GetSubText(text_file, 1, (index - 1)), file_name, integer);
        file_url = Primitive.SetArrayValue(Text.GetSubText(text_file, (index + 1), (Text.GetLength(text_file) - index)), file_url, integer);
        Shapes.SetText(Primitive.GetArrayValue(text_on_maps_button, integer), Primitive.GetArrayValue(file_name, integer));
        Shapes.Move(Primitive.GetArrayValue(text_on_maps_button, integer), 212, y_maps);
        Shapes.SetOpacity(Primitive.GetArrayValue(text_on_maps_button, integer), 50);
        y_maps += 50;
        url_on_maps_button = Primitive.SetArrayValue(Primitive.GetArrayValue(file_url, integer), url_on_maps_button, integer);
      }
    }
    Controls.SetTextBoxText(text_box_search, "");
  }
  
  /// <summary>
  /// Runs every 25 ms during a search. It lowers the limit by 1 and pauses once the limit is at or
  /// below the matches found, or at 0. Example: with 2 matches found, the limit goes 5, 4, 3, 2 and
  /// the timer pauses at 2; the loop in get_text then sees 2 &lt; 2 fail and shows 2 entries.
  /// </summary>
  internal static void timer()
  {
    countdown_timer -= 1;
    if (text_for_search_integer >= countdown_timer)
    {
      Timer.Pause();
    }
    else if (countdown_timer == 0)
    {
      Timer.Pause();
    }
  }
  
  /// <summary>
  /// Escape ends the program. Return counts only while the search box is shown (can_push "True")
  /// and runs shape_mouse_up, whose branches test LastEventSource first, so Return reaches the
  /// search branch only if the last mouse source was not icon 10 to 14.
  /// </summary>
  internal static void keyup()
  {
    if (GraphicsWindow.LastKey == "Escape")
    {
      Program.End();
    }
    else if ((GraphicsWindow.LastKey == "Return") && (can_push == "True"))
    {
      shape_mouse_up();
    }
  }
  
  /// <summary>
  /// Hovering a menu image or caption slides the pair 45 px right over 350 ms; move_shape_in slides
  /// it back by the same amount, so the pair returns to x 5 and x 38 when enter and leave come in
  /// pairs.
  /// </summary>
  internal static void move_shape_out()
  {
    for (integer = 1; integer <= 9; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, integer)))
      {
        FC.FCControls.MoveAsAnimationBy(Primitive.GetArrayValue(shape_button, integer), 45, 0, 350);
        FC.FCControls.MoveAsAnimationBy(Primitive.GetArrayValue(shape_text, integer), 45, 0, 350);
      }
    }
  }
  
  internal static void move_shape_in()
  {
    for (integer = 1; integer <= 9; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, integer)))
      {
        FC.FCControls.MoveAsAnimationBy(Primitive.GetArrayValue(shape_button, integer), -45, 0, 350);
        FC.FCControls.MoveAsAnimationBy(Primitive.GetArrayValue(shape_text, integer), -45, 0, 350);
      }
    }
  }
  
  /// <summary>
  /// Brightens the hovered tool icon: 10 to 13 go to opacity 80, refresh and search to 100.
  /// </summary>
  internal static void shape_opacity_up()
  {
    for (integer = 10; integer <= 13; integer += 1)
    {
      if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer))
      {
        Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, integer), 80);
      }
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 14))
    {
      Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 14), 100);
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 15))
    {
      Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 15), 100);
    }
  }
  
  /// <summary>
  /// Restores the resting opacities set in menu: 35 for icons 10 to 13, 65 for refresh, 60 for
  /// search.
  /// </summary>
  internal static void shape_opacity_down()
  {
    for (integer = 10; integer <= 13; integer += 1)
    {
      if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer))
      {
        Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, integer), 35);
      }
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 14))
    {
      Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 14), 65);
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 15))
    {
      Shapes.SetOpacity(Primitive.GetArrayValue(shape_button, 15), 60);
    }
  }
  
  /// <summary>
  /// Press feedback: the pressed icon shrinks to 40 for 10 to 13, 43 for 14 and 42 for 15;
  /// shape_mouse_up and shape_mouse_up_plus set 47 by 47 for any of 10 to 15.
  /// </summary>
  internal static void shape_mouse_down()
  {
    for (integer = 10; integer <= 13; integer += 1)
    {
      if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_button, integer), 40, 40);
      }
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 14))
    {
      Controls.SetSize(Primitive.GetArrayValue(shape_button, 14), 43, 43);
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 15))
    {
      Controls.SetSize(Primitive.GetArrayValue(shape_button, 15), 42, 42);
    }
  }
  
  /// <summary>
  /// Restores the pressed icon to 47 by 47, then acts on the source: home (12) closes the view,
  /// info (11) and options (10) open the panel with matching flags, refresh (14) downloads again,
  /// and search (15) toggles the search box.
  /// </summary>
  internal static void shape_mouse_up()
  {
    for (integer = 10; integer <= 15; integer += 1)
    {
      if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_button, integer), 47, 47);
      }
    }
    if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 12))
    {
      hide_frame();
    }
    else if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 11))
    {
      button_ok_work = "False";
      show_text_info = "True";
      hide_frame_plus();
    }
    else if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 10))
    {
      button_ok_work = "True";
      show_text_info = "False";
      hide_frame_plus();
    }
    else if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 13))
    {
    }
    else if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 14))
    {
      refresh_log_maps();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 15)) || ((GraphicsWindow.LastKey == "Return") && (search_box_hidden == 0)))
    {
      // When the box is showing (0), it is hidden, Return is blocked and the search runs on its
      // text; otherwise it is shown and Return is allowed to start the search.
      if (search_box_hidden == 0)
      {
        Shapes.HideShape(text_box_search);
        search_box_hidden = 1;
        can_push = "False";
        get_text();
      }
      else
      {
        Shapes.ShowShape(text_box_search);
        search_box_hidden = 0;
        can_push = "True";
      }
    }
  }
  
  /// <summary>
  /// Leave handler for the tool icons: restores their size when the pointer leaves during a press,
  /// without running any action.
  /// </summary>
  internal static void shape_mouse_up_plus()
  {
    for (integer = 10; integer <= 15; integer += 1)
    {
      if (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_button, integer), 47, 47);
      }
    }
  }
  
  /// <summary>
  /// A press on a menu image or its caption shrinks that entry's image from 118 by 32 to 116 by 30.
  /// </summary>
  internal static void shape_mouse_down2()
  {
    for (integer = 1; integer <= 9; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, integer)))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_button, integer), 116, 30);
      }
    }
  }
  
  internal static void shape_mouse_up2()
  {
    for (integer = 1; integer <= 9; integer += 1)
    {
      Controls.SetSize(Primitive.GetArrayValue(shape_button, integer), 118, 32);
    }
    if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 1)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 1)))
    {
      // Entry 1 is shown on one page with paging hidden, so unlike entries 2 to 8 it does not move
      // the page number back to the one-digit spot.
      maps_type = 1;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 1;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 2)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 2)))
    {
      maps_type = 2;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      // Moving the page number back to x 342 undoes any shift page_number_move made while another
      // category was open.
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 2;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 3)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 3)))
    {
      maps_type = 3;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 3;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 4)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 4)))
    {
      maps_type = 4;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 4;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 5)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 5)))
    {
      maps_type = 5;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 5;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 6)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 6)))
    {
      maps_type = 6;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 6;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 7)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 7)))
    {
      maps_type = 7;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 7;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 8)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 8)))
    {
      maps_type = 8;
      Shapes.HideShape(ok_button);
      Shapes.HideShape(fon_txt_options);
      Shapes.HideShape(on_off_button_fon);
      Shapes.HideShape(on_off_button2_fon);
      Shapes.HideShape(info_text);
      Shapes.HideShape(music_txt_options);
      Shapes.HideShape(on_off_button_music);
      Shapes.HideShape(on_off_button2_music);
      FC.FCControls.Move(text_next_back_button, 342, 380);
      line_of_page = 1;
      page_number_txt = 1;
      number_to_log = 8;
      Shapes.SetText(text_next_back_button, page_number_txt);
      show_frame();
      show_list();
    }
    else if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_button, 9)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_text, 9)))
    {
      Program.End();
    }
  }
  
  /// <summary>
  /// Leave handler on menu images: resets all nine to 118 by 32, so a press dragged off an image
  /// does not leave it shrunk.
  /// </summary>
  internal static void shape_mouse_up3()
  {
    for (integer = 1; integer <= 9; integer += 1)
    {
      Controls.SetSize(Primitive.GetArrayValue(shape_button, integer), 118, 32);
    }
  }
  
  /// <summary>
  /// Hovering a tile or its caption raises the tile to opacity 100 and the caption to 80;
  /// move_shape_maps_in restores 40 and 50, the values set when they were placed.
  /// </summary>
  internal static void move_shape_maps_out()
  {
    for (integer = 1; integer <= 5; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_maps, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(text_on_maps_button, integer)))
      {
        Shapes.SetOpacity(Primitive.GetArrayValue(shape_maps, integer), 100);
        Shapes.SetOpacity(Primitive.GetArrayValue(text_on_maps_button, integer), 80);
      }
    }
  }
  
  internal static void move_shape_maps_in()
  {
    for (integer = 1; integer <= 5; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_maps, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(text_on_maps_button, integer)))
      {
        Shapes.SetOpacity(Primitive.GetArrayValue(shape_maps, integer), 40);
        Shapes.SetOpacity(Primitive.GetArrayValue(text_on_maps_button, integer), 50);
      }
    }
  }
  
  /// <summary>
  /// A press shrinks the tile from 300 by 45 to 298 by 43.
  /// </summary>
  internal static void shape_mouse_maps_down2()
  {
    for (integer = 1; integer <= 5; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_maps, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(text_on_maps_button, integer)))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_maps, integer), 298, 43);
      }
    }
  }
  
  internal static void shape_mouse_maps_up2()
  {
    for (integer = 1; integer <= 5; integer += 1)
    {
      if ((FC.FCControls.LastEventSource == Primitive.GetArrayValue(shape_maps, integer)) || (FC.FCControls.LastEventSource == Primitive.GetArrayValue(text_on_maps_button, integer)))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_maps, integer), 300, 45);
        if (check_connection == "True")
        {
          if (OskariPrograms.SmallBasic.Library.Networking.NetworkPlus.IsConnectedToNetwork == "True")
          {
            if (Primitive.GetArrayValue(url_on_maps_button, integer) == "http://")
            {
            }
            else
            {
              FC.FCControls.SetUrlOfWebBrowser(browser, Primitive.GetArrayValue(url_on_maps_button, integer));
              FC.FCControls.SetUrlOfWebBrowser(browser2, "http://maps-catalog.example/Web/wordpress/");
            }
          }
          else if (OskariPrograms.SmallBasic.Library.Networking.NetworkPlus.IsConnectedToNetwork == "False")
          {
            FC.FCDialogs.T_InformationDialogTitle = "Ошибка №1";
            FC.FCDialogs.ShowMessageAsWarning("Проверьте Интернет-Соединение. ");
          }
        }
        else if (check_connection == "False")
        {
          if (Primitive.GetArrayValue(url_on_maps_button, integer) == "http://")
          {
          }
          else
          {
            FC.FCControls.SetUrlOfWebBrowser(browser, Primitive.GetArrayValue(url_on_maps_button, integer));
            FC.FCControls.SetUrlOfWebBrowser(browser2, "http://maps-catalog.example/Web/wordpress/");
          }
        }
      }
    }
  }
  
  /// <summary>
  /// Leave handler on tiles: each tile whose caption is not the event source goes back to 300 by
  /// 45; since the handler is registered only on tiles, that covers all five.
  /// </summary>
  internal static void shape_mouse_maps_up3()
  {
    for (integer = 1; integer <= 5; integer += 1)
    {
      if (FC.FCControls.LastEventSource != Primitive.GetArrayValue(text_on_maps_button, integer))
      {
        Controls.SetSize(Primitive.GetArrayValue(shape_maps, integer), 300, 45);
      }
    }
  }
  
  /// <summary>
  /// Hovering OK raises its opacity to 100; move_shape_ok_in restores 90.
  /// </summary>
  internal static void move_shape_ok_out()
  {
    if (FC.FCControls.LastEventSource == ok_button)
    {
      Shapes.SetOpacity(ok_button, 100);
    }
  }
  
  internal static void move_shape_ok_in()
  {
    if (FC.FCControls.LastEventSource == ok_button)
    {
      Shapes.SetOpacity(ok_button, 90);
    }
  }
  
  /// <summary>
  /// A press shrinks OK from 115 by 32 to 113 by 30.
  /// </summary>
  internal static void shape_mouse_ok_down2()
  {
    if (FC.FCControls.LastEventSource == ok_button)
    {
      Controls.SetSize(ok_button, 113, 30);
    }
  }
  
  internal static void shape_mouse_ok_up2()
  {
    if (FC.FCControls.LastEventSource == ok_button)
    {
      Controls.SetSize(ok_button, 115, 32);
      File.WriteLine((Program.Directory + "\\Options.ini"), 1, fon_true_or_false_write);
      fon_true_or_false = fon_true_or_false_write;
      File.WriteLine((Program.Directory + "\\Options.ini"), 3, music_true_or_false_write);
      music_true_or_false = music_true_or_false_write;
      play_or_stop_music();
      hide_frame();
    }
  }
  
  /// <summary>
  /// Leaving OK restores its size without saving anything.
  /// </summary>
  internal static void shape_mouse_ok_up3()
  {
    if (FC.FCControls.LastEventSource == ok_button)
    {
      Controls.SetSize(ok_button, 115, 32);
    }
  }
  
  internal static void play_or_stop_music()
  {
    true_or_false_music = File.ReadLine((Program.Directory + "\\Options.ini"), 3);
    if (true_or_false_music == "True")
    {
      Sound.Play(music);
    }
    else if (true_or_false_music == "False")
    {
      Sound.Stop(music);
    }
  }
  
  /// <summary>
  /// Hover brightening for whichever background toggle image is shown; move_shape_on_off_in
  /// restores 90.
  /// </summary>
  internal static void move_shape_on_off_out()
  {
    if (FC.FCControls.LastEventSource == on_off_button_fon)
    {
      Shapes.SetOpacity(on_off_button_fon, 100);
    }
    else if (FC.FCControls.LastEventSource == on_off_button2_fon)
    {
      Shapes.SetOpacity(on_off_button2_fon, 100);
    }
  }
  
  internal static void move_shape_on_off_in()
  {
    if (FC.FCControls.LastEventSource == on_off_button_fon)
    {
      Shapes.SetOpacity(on_off_button_fon, 90);
    }
    else if (FC.FCControls.LastEventSource == on_off_button2_fon)
    {
      Shapes.SetOpacity(on_off_button2_fon, 90);
    }
  }
  
  /// <summary>
  /// A click swaps the two background images and records the new pending value: image 1 to image 2
  /// means "True", image 2 to image 1 means "False". Nothing is saved until OK.
  /// </summary>
  internal static void shape_mouse_on_off_up2()
  {
    if (FC.FCControls.LastEventSource == on_off_button_fon)
    {
      Shapes.HideShape(on_off_button_fon);
      Shapes.ShowShape(on_off_button2_fon);
      fon_true_or_false_write = "True";
    }
    else if (FC.FCControls.LastEventSource == on_off_button2_fon)
    {
      Shapes.HideShape(on_off_button2_fon);
      Shapes.ShowShape(on_off_button_fon);
      fon_true_or_false_write = "False";
    }
  }
  
  /// <summary>
  /// Hover brightening for the music toggle images, matching the background toggle.
  /// </summary>
  internal static void move_shape_on_off2_out()
  {
    if (FC.FCControls.LastEventSource == on_off_button_music)
    {
      Shapes.SetOpacity(on_off_button_music, 100);
    }
    else if (FC.FCControls.LastEventSource == on_off_button2_music)
    {
      Shapes.SetOpacity(on_off_button2_music, 100);
    }
  }
  
  internal static void move_shape_on_off2_in()
  {
    if (FC.FCControls.LastEventSource == on_off_button_music)
    {
      Shapes.SetOpacity(on_off_button_music, 90);
    }
    else if (FC.FCControls.LastEventSource == on_off_button2_music)
    {
      Shapes.SetOpacity(on_off_button2_music, 90);
    }
  }
  
  /// <summary>
  /// Same swap as the background toggle, recording a pending music value that OK saves and applies.
  /// </summary>
  internal static void shape_mouse_on_off2_up2()
  {
    if (FC.FCControls.LastEventSource == on_off_button_music)
    {
      Shapes.HideShape(on_off_button_music);
      Shapes.ShowShape(on_off_button2_music);
      music_true_or_false_write = "True";
    }
    else if (FC.FCControls.LastEventSource == on_off_button2_music)
    {
      Shapes.HideShape(on_off_button2_music);
      Shapes.ShowShape(on_off_button_music);
      music_true_or_false_write = "False";
    }
  }
  
  /// <summary>
  /// Hovering next raises its opacity to 100; move_shape_next_in restores 85.
  /// </summary>
  internal static void move_shape_next_out()
  {
    if (FC.FCControls.LastEventSource == next_button)
    {
      Shapes.SetOpacity(next_button, 100);
    }
  }
  
  internal static void move_shape_next_in()
  {
    if (FC.FCControls.LastEventSource == next_button)
    {
      Shapes.SetOpacity(next_button, 85);
    }
  }
  
  /// <summary>
  /// A press shrinks next from 35 by 35 to 34 by 34.
  /// </summary>
  internal static void shape_mouse_next_down2()
  {
    if (FC.FCControls.LastEventSource == next_button)
    {
      Controls.SetSize(next_button, 34, 34);
    }
  }
  
  /// <summary>
  /// Next moves forward one page: line_of_page grows by 6 (one count line plus five entries), e.g.
  /// from 1 to 7; the page number goes up by one and is re-centred, then the captions refill from
  /// the new count line.
  /// </summary>
  internal static void shape_mouse_next_up2()
  {
    if (FC.FCControls.LastEventSource == next_button)
    {
      Controls.SetSize(next_button, 35, 35);
      line_of_page += 6;
      page_number_txt += 1;
      Shapes.SetText(text_next_back_button, page_number_txt);
      page_number_move();
      create_txt_on_maps();
    }
  }
  
  internal static void shape_mouse_next_up3()
  {
    if (FC.FCControls.LastEventSource == next_button)
    {
      Controls.SetSize(next_button, 35, 35);
    }
  }
  
  /// <summary>
  /// Shifts the page number left as it gains digits so it stays centred: pages 2 to 9 at x 342, 10
  /// to 99 at 336, 100 to 999 at 331, then 326 and 321. Page 1 and pages from 100000 upward keep
  /// their current position.
  /// </summary>
  internal static void page_number_move()
  {
    if ((page_number_txt > 1) && (page_number_txt < 10))
    {
      FC.FCControls.Move(text_next_back_button, 342, 380);
    }
    else if ((page_number_txt > 9) && (page_number_txt < 100))
    {
      FC.FCControls.Move(text_next_back_button, 336, 380);
    }
    else if ((page_number_txt > 99) && (page_number_txt < 1000))
    {
      FC.FCControls.Move(text_next_back_button, 331, 380);
    }
    else if ((page_number_txt > 999) && (page_number_txt < 10000))
    {
      FC.FCControls.Move(text_next_back_button, 326, 380);
    }
    else if ((page_number_txt > 9999) && (page_number_txt < 100000))
    {
      FC.FCControls.Move(text_next_back_button, 321, 380);
    }
  }
  
  /// <summary>
  /// Hovering back raises its opacity to 100; move_shape_back_in restores 85.
  /// </summary>
  internal static void move_shape_back_out()
  {
    if (FC.FCControls.LastEventSource == back_button)
    {
      Shapes.SetOpacity(back_button, 100);
    }
  }
  
  internal static void move_shape_back_in()
  {
    if (FC.FCControls.LastEventSource == back_button)
    {
      Shapes.SetOpacity(back_button, 85);
    }
  }
  
  /// <summary>
  /// A press shrinks back from 35 by 35 to 34 by 34.
  /// </summary>
  internal static void shape_mouse_back_down2()
  {
    if (FC.FCControls.LastEventSource == back_button)
    {
      Controls.SetSize(back_button, 34, 34);
    }
  }
  
  /// <summary>
  /// Back steps one page only when line_of_page is above 1, e.g. from 7 to 1, so page 1 is the
  /// floor; the captions are refilled either way.
  /// </summary>
  internal static void shape_mouse_back_up2()
  {
    if (FC.FCControls.LastEventSource == back_button)
    {
      Controls.SetSize(back_button, 35, 35);
      if (line_of_page > 1)
      {
        line_of_page -= 6;
        page_number_txt -= 1;
        Shapes.SetText(text_next_back_button, page_number_txt);
        page_number_move();
      }
      create_txt_on_maps();
    }
  }
  
  /// <summary>
  /// Leaving back restores its size without changing the page.
  /// </summary>
  internal static void shape_mouse_back_up3()
  {
    if (FC.FCControls.LastEventSource == back_button)
    {
      Controls.SetSize(back_button, 35, 35);
    }
  }
}
