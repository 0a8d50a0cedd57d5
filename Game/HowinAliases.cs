// The game's files spell the Dortanor logger and inspector markers with the Howin prefix, and call HowinMonoUtil without its namespace.
global using HowinLog = DortanorLog;
global using HowinInspectorLabel = DortanorInspectorLabel;
global using HowinInspectorHide = DortanorInspectorHide;
global using HowinInspectorTag = DortanorInspectorTag;
global using HowinInspectorBoxStart = DortanorInspectorBoxStart;
global using HowinInspectorBoxEnd = DortanorInspectorBoxEnd;
global using HowinInspectorButton = DortanorInspectorButton;
global using HowinMonoUtil = Howin.HowinMonoUtil;
