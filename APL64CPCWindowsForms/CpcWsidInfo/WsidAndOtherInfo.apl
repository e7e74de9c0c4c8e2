∇:public (string@Wsid;string@ExePath;string@UserPath;string@CurDir;string@WsName;string@Acbd)←WsidAndOtherInfo
⍝ The six texts the demo form shows, in its order: the workspace id, the folder of the program,
⍝ the user's folder, the current directory, the workspace name and the application's base folder.
Wsid←⎕WSID
ExePath←⎕EXEPATH
UserPath←⎕USERPATH
CurDir←⎕CHDIR ''
WsName←⎕WSNAME
Acbd←⎕ACBD
∇
