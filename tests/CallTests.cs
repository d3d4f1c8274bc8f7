/*
 * Checks small helpers one at a time. JSON.Parse must give compact JSON back unchanged and throw a
 * JsonException, or a type derived from it, on cut-off text. DateHelper must give the same
 * seconds-since-1970 for a UTC time and its local twin. The EventTrigger AddListener extension
 * must add exactly one entry of the given type. The After and Before string extensions must cut at
 * their markers.
 */
using System;
using System.Text.Json;
using SimpleJSON;
using UnityEngine.EventSystems;
using Xunit;

public class CallTests
{
    [Fact]
    public void JsonParseGivesTheSameJsonBackAndRejectsMalformedText()
    {
        string text = "{\"map\":1,\"stages\":[1,2,3],\"name\":\"Easy\",\"done\":true}";

        Assert.Equal(text, JSON.Parse(text).ToString());
        Assert.ThrowsAny<JsonException>(() => JSON.Parse("{\"map\":"));
    }

    [Fact]
    public void UnixTimestampCountsSecondsSinceTheEpochInUtc()
    {
        // One day is 86400 seconds and the 500 ms adds 0.5, so the result is 86400.5.
        Assert.Equal(86400.5, DateHelper.DateTimeToUnixTimestamp(new DateTime(1970, 1, 2, 0, 0, 0, 500, DateTimeKind.Utc)));
        DateTime local = new DateTime(2020, 1, 31, 13, 5, 0, DateTimeKind.Local);
        // The local time and its UTC form must give the same value, so the helper has to convert
        // Local times itself.
        Assert.Equal(DateHelper.DateTimeToUnixTimestamp(local.ToUniversalTime()), DateHelper.DateTimeToUnixTimestamp(local));
    }

    [Fact]
    public void AddListenerAddsATypedEntryForItsEvent()
    {
        EventTrigger trigger = new UnityEngine.GameObject("Button").AddComponent<EventTrigger>();
        PointerEventData received = null;
        PointerEventData sent = new PointerEventData();

        trigger.AddListener(EventTriggerType.PointerUp, data => received = data);

        Assert.Equal(EventTriggerType.PointerUp, Assert.Single(trigger.triggers).eventID);
        // The typed listener must get the very object passed to the base-typed callback.
        trigger.triggers[0].callback.Invoke(sent);
        Assert.Same(sent, received);
    }

    [Fact]
    public void BeforeAndAfterCutAtTheMarkers()
    {
        Assert.Equal("12", "M12S3L4".After("M").Before("S"));
        // After cuts at the last marker, so "aMbMx" gives "x", not "bMx".
        Assert.Equal("x", "aMbMx".After("M"));
        // A missing marker gives an empty string both ways, as does a marker at the very end.
        Assert.Equal("", "M12".Before("S"));
        Assert.Equal("", "M12".After("S"));
        Assert.Equal("", "M12S".After("S"));
    }
}
