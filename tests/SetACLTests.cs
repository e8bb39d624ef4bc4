using System;
using System.Collections.Generic;
using setacl_int;
using Xunit;

public class SetACLTests {
    private static SetACLStandIn NewComponent() {
        SetACLStandIn component = new SetACLStandIn();
        component.SetObject("/tmp", (int)SE_OBJECT_TYPE.SE_FILE_OBJECT);
        return component;
    }

    [Fact]
    public void NewSetACLActivatesTheComClass() {
        // CoClass turns this into new SetACLClass(), whose COM activation exists on Windows alone.
        if (!OperatingSystem.IsWindows()) {
            Assert.Throws<PlatformNotSupportedException>(() => new SetACL());
        }
    }

    [Fact]
    public void RunReportsTheObjectAndEachAceToEveryHandlerInOrder() {
        SetACL acl = new SetACLStandIn();
        List<string> first = new List<string>();
        List<string> second = new List<string>();
        // Each handler gets its own sink, and Run sends every message to all sinks before the next
        // message, so both lists end up equal.
        acl.MessageEvent += first.Add;
        acl.MessageEvent += second.Add;
        Assert.Equal((int)RETCODES.RTN_OK, acl.SetObject("/tmp", (int)SE_OBJECT_TYPE.SE_FILE_OBJECT));
        Assert.Equal((int)RETCODES.RTN_OK, acl.SetAction((int)ACTIONS.ACTN_ADDACE));
        foreach (string trustee in new[] { "Users", "Guests" }) {
            Assert.Equal((int)RETCODES.RTN_OK, acl.AddACE(trustee, false, "read", 0, false,
                (int)ACCESS_MODE.GRANT_ACCESS, (int)SDINFO.ACL_DACL));
        }

        Assert.Equal((int)RETCODES.RTN_OK, acl.Run());
        // Three messages are one object line and two ACE lines; no owner or group line is added
        // because neither was set.
        Assert.Equal(3, first.Count);
        Assert.Contains("/tmp", first[0]);
        Assert.Contains("Users", first[1]);
        Assert.Contains("Guests", first[2]);
        Assert.Equal(first, second);
    }

    [Fact]
    public void EachAddAdvisesASinkAndEachRemoveUnadvisesOne() {
        SetACL acl = NewComponent();
        List<string> first = new List<string>();
        List<string> second = new List<string>();
        // Adding the same handler twice advises two sinks, so with only the object line per Run,
        // first gets 2 messages and second gets 1. Removing a handler that was never added changes
        // nothing.
        acl.MessageEvent += first.Add;
        acl.MessageEvent += first.Add;
        acl.MessageEvent += second.Add;
        acl.MessageEvent -= new List<string>().Add;
        acl.Run();
        Assert.Equal(2, first.Count);
        Assert.Single(second);

        // Only one of first's two sinks goes, so this Run brings first to 3 (2+1) and second to 2.
        acl.MessageEvent -= first.Add;
        acl.Run();
        Assert.Equal(3, first.Count);
        Assert.Equal(2, second.Count);

        // With its last sink gone, first stays at 3 while second keeps counting.
        acl.MessageEvent -= first.Add;
        acl.Run();
        Assert.Equal(3, first.Count);
        Assert.Equal(3, second.Count);
    }

    [Fact]
    public void RemovingTheLastHandlerUnadvisesItsSink() {
        SetACL acl = NewComponent();
        List<string> heard = new List<string>();
        acl.MessageEvent -= heard.Add; // before any was added: ignored
        acl.MessageEvent += heard.Add;
        try {
            acl.MessageEvent -= heard.Add;
        } catch (PlatformNotSupportedException) {
            // The COM release after the Unadvise exists on Windows alone.
        }

        acl.Run();
        Assert.Empty(heard);
    }

    [Fact]
    public void DisposeUnadvisesEverySink() {
        SetACLStandIn component = NewComponent();
        // Builds the provider directly instead of through MessageEvent. Its Dispose runs Finalize,
        // which unadvises both sinks.
        _DSetACLEvents_EventProvider provider = new _DSetACLEvents_EventProvider(component);
        List<string> heard = new List<string>();
        ((_DSetACLEvents_Event)provider).MessageEvent += heard.Add;
        ((_DSetACLEvents_Event)provider).MessageEvent += heard.Add;
        provider.Dispose();
        component.Run();
        Assert.Empty(heard);
    }
}
