// The other parts spell the 005 logger and inspector markers with the Howin prefix.
global using HowinLog = DortanorLog;
global using HowinInspectorLabel = DortanorInspectorLabel;
global using HowinInspectorHide = DortanorInspectorHide;
global using HowinInspectorTag = DortanorInspectorTag;
global using HowinInspectorBoxStart = DortanorInspectorBoxStart;
global using HowinInspectorBoxEnd = DortanorInspectorBoxEnd;
global using HowinInspectorButton = DortanorInspectorButton;
