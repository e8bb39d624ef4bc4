/*
 * Grants each TRUSTEE:PERMISSION argument on the DACL of the file at PATH. Check turns any non-OK
 * code into a printed message and a process exit with that code, so the final return only ever
 * yields the code of a successful Run.
 */
using System;
using setacl_int;

if (args.Length < 2) {
    Console.WriteLine("usage: example PATH TRUSTEE:PERMISSION [TRUSTEE:PERMISSION ...]");
    return (int)RETCODES.RTN_USAGE;
}

// On Windows the registered component; elsewhere, with no COM, the stand-in from stubs/.
SetACL acl = OperatingSystem.IsWindows() ? new SetACL() : new SetACLStandIn();
acl.MessageEvent += Console.WriteLine;

int Check(int code) {
    if (code != (int)RETCODES.RTN_OK) {
        Console.Error.WriteLine(acl.GetResourceString(code));
        Console.Error.WriteLine(acl.GetLastAPIErrorMessage());
        Environment.Exit(code);
    }

    return code;
}

Check(acl.SetObject(args[0], (int)SE_OBJECT_TYPE.SE_FILE_OBJECT));
Check(acl.SetAction((int)ACTIONS.ACTN_ADDACE));
for (int i = 1; i < args.Length; i++) {
    // The limit of two parts keeps later colons in the permission, so "Users:read:x" gives trustee
    // Users and permission "read:x"; an argument without a colon gets an empty permission.
    string[] ace = args[i].Split(':', 2);
    Check(acl.AddACE(ace[0], false, ace.Length > 1 ? ace[1] : "", (int)INHERITANCE.INHPARNOCHANGE, false,
        (int)ACCESS_MODE.GRANT_ACCESS, (int)SDINFO.ACL_DACL));
}

return Check(acl.Run());
