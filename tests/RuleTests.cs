using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void HSBColorRoundTripsAColour()
    {
        Color color = new Color(0.2f, 0.6f, 0.4f);
        HSBColor hsb = HSBColor.FromColor(color);
        Color back = hsb.ToColor();
        Assert.Equal(150f / 360f, hsb.h, 4);
        Assert.Equal(color.r, back.r, 4);
        Assert.Equal(color.g, back.g, 4);
        Assert.Equal(color.b, back.b, 4);
    }
}
