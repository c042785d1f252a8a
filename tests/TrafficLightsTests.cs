/*
 * Checks the traffic light timing by stepping the host in half-second frames: red after the first
 * frame, yellow at 15 seconds in total and green at 25.
 */
using UnityEngine;
using Xunit;

public class TrafficLightsTests : EngineTest
{
    [Fact]
    public void LightsRedAfterStartThenYellowAt15AndGreenAt25Seconds()
    {
        var lights = Add<TrafficLights>("Traffic Lights");
        lights.redLight = Make("Red", false);
        lights.yellowLight = Make("Yellow", false);
        lights.greenLight = Make("Green", false);

        Host.Frame(0.5f);
        Assert.True(lights.redLight.activeSelf);

        // The first half-second plus 14 more seconds makes 14.5, so yellow must still be off. The
        // next half-second reaches 15.
        Host.Run(14f, 0.5f);
        Assert.False(lights.yellowLight.activeSelf);
        Host.Frame(0.5f);
        Assert.True(lights.yellowLight.activeSelf);
        Assert.False(lights.redLight.activeSelf);

        // Ten more seconds brings the total to 25.
        Host.Run(10f, 0.5f);
        Assert.True(lights.greenLight.activeSelf);
        Assert.False(lights.yellowLight.activeSelf);
    }
}
