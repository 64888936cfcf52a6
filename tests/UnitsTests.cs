/*
 * Checks the Units converters, first against a few fixed inch-pound to metric values, then by
 * reflection, pairing each EtoM method with its MtoE counterpart.
 */
using System.Linq;
using System.Reflection;
using UtilityClass;
using Xunit;

public class UnitsTests
{
    [Fact] // job 18: inch-pound to SI and back
    public void ConvertsKnownValues()
    {
        // The third argument 12 compares both values rounded to 12 decimal places.
        Assert.Equal(100, Units.TconvEtoM(1, 212), 12);
        Assert.Equal(212, Units.TconvMtoE(1, 100), 12);
        Assert.Equal(2.54, Units.LconvEtoM(1, 1), 12);
        Assert.Equal(25.4, Units.LsconvEtoM(2, 1), 12);
        Assert.Equal(0.3048, Units.LSconvEtoM(1, 1), 12);
        Assert.Equal(100, Units.DTconvEtoM(1, 180), 12);
        Assert.Equal(68.9476, Units.PrEmbAconvEtoM(2, 1), 12);
    }

    [Fact] // job 18 rule, every region: utype 0 leaves the value alone; utype 1 and 2 round-trip
    public void EveryRegionRoundTrips()
    {
        var toSi = typeof(Units).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.Name.EndsWith("EtoM")).ToList();
        // The floor of 30 fails the test if the name filter finds too few methods.
        Assert.True(toSi.Count >= 30);
        foreach (MethodInfo m in toSi)
        {
            MethodInfo back = typeof(Units).GetMethod(m.Name.Replace("EtoM", "MtoE"));
            Assert.Equal(3.7, (double)m.Invoke(null, new object[] { 0, 3.7 }));
            Assert.Equal(3.7, (double)back.Invoke(null, new object[] { 0, 3.7 }));
            for (int utype = 1; utype <= 2; utype++)
            {
                double si = (double)m.Invoke(null, new object[] { utype, 3.7 });
                // The tolerance is 0.1 percent of 3.7, so any result from 3.6963 to 3.7037 passes.
                Assert.Equal(3.7, (double)back.Invoke(null, new object[] { utype, si }), 3.7e-3);
            }
        }
    }
}
