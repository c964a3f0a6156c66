namespace PPGLIB_CLI
{
    // Native records of the editor's project table. The managed records read them by byte
    // offsets (PPGDebugger_CLI.cs, ObjectInfoCLI.cs), so only their pointer types are used here.
    public struct tagPRJ { }
    public struct tagATTR_PASSWORD { }
    public struct tagATTR_PANELTOPLC { }
    public struct tagATTR_PLCTOPANEL { }
    public struct tagATTR_PLCERROR { }
    public struct tagATTR_CLOCK { }
    public struct tagOPTION { }
    public struct tagNET_GENERAL { }
    public struct tagNET_CARD { }
    public struct tagNET_DNS { }
    public struct tagNET_FTP { }
    public struct tagNET_MAIL { }
    public struct tagNET_WEB_LOGON { }
    public struct tagOBJINFO { }
}

namespace ATL
{
    // A native string field: a 32-bit pointer to the UTF-16 text (see Module1).
    public struct NativeString { }
}
