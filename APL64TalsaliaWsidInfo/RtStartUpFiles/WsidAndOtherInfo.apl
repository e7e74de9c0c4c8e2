∇R←WsidAndOtherInfo
⍝ Six texts in the order TalsaliaWsidInfo reads them: the workspace id, the version string, the
⍝ hosting organisation (the workspace owner), the serial (the system id), a second licence text
⍝ (the interpreter holds none) and the build id (the version numbers).
R←⎕WSID ⎕SYSVER ⎕WSOWNER ⎕SYSID '' (⍕⎕SYSVERN)
∇
