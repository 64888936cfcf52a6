using CalcCombust;
using Xunit;

public class CombUtilTests
{
    // Natural gas taken as methane, per lb of fuel: HHV 23875 Btu, 17.24 lb of air, and flue products
    // 2.744 lb CO2, 2.246 lb H2O and 13.24 lb N2; 10 % excess air adds N2 and O2.
    const double Hhv = 23875, Air = 17.24, Co2 = 2.744, H2o = 2.246, N2 = 13.24, Excess = 10;
    /// <summary>
    /// Excess air is 1.724 lb per lb of fuel. It is split by the mass fractions of N2 and O2 in
    /// air, giving about 1.323 lb more N2 (14.563 lb in all) and 0.401 lb of O2.
    /// </summary>
    const double FlueN2 = N2 + Air * Excess / 100 * 0.767635, FlueO2 = Air * Excess / 100 * 0.232365;

    /// <summary>
    /// Only furnace temperature, the share of flue gas leaving at 350 F and air temperature vary
    /// between calls. Net heat stays at 1e6 Btu/hr.
    /// </summary>
    static double[] Rate(double ftemp, double flexp, double airTemp) =>
        CombUtil.CalcFuelRate(1e6, ftemp, flexp, 0, Excess, 0, airTemp, 60, Air, Co2, H2o, N2, Hhv, 21500, 0.55,
                              1, 0, 0, 0, 0, 0, 0, 0);

    static double Flue(double t) => CombUtil.CalcFlueEnthapy(t, Co2, H2o, FlueN2, FlueO2);

    [Fact] // job 6: firing rate closes the heat balance
    public void FuelRateBalancesNetHeatAgainstFlueLoss()
    {
        double[] r = Rate(2000, 0, 60);
        double fuelHeat = CombUtil.calchgas(8, 60);
        Assert.Equal(1498.0, CombUtil.CalcFlueTemp(1000), 9);
        Assert.Equal(CombUtil.CalcFlueTemp(2000), r[7]);
        Assert.Equal(r[0] / Hhv, r[3], 9);                          // fuel, lb/hr
        // The 1.1 factor is stoichiometric air plus the 10 % excess.
        Assert.Equal(r[3] * Air * 1.1, r[4], 6);                   // air, lb/hr
        // gross input + air and fuel sensible heat - flue gas enthalpy = net heat
        Assert.Equal(1e6, r[0] + r[6] + r[3] * fuelHeat - r[3] * Flue(r[7]), 3);
        // r[2] is the flue loss: whatever of the gross input and sensible heats is left after the
        // net heat.
        Assert.Equal(r[0] + r[6] + r[3] * fuelHeat - 1e6, r[2], 3);
        Assert.Equal(r[3] * (Co2 + H2o + FlueN2 + FlueO2), r[8], 6);

        // From the flue temperature found above, the flue-temperature solver must reproduce the
        // first ten results.
        double[] f = CombUtil.CalcFuelRateFlueTemp(1e6, r[7], 0, 0, Excess, 0, 60, 60, Air, Co2, H2o, N2, Hhv, 21500,
                                                   0.55, 1, 0, 0, 0, 0, 0, 0, 0);
        for (int i = 0; i < 10; i++) Assert.Equal(r[i], f[i], 6);
        Assert.Equal(CombUtil.CalcFlameTemp(Hhv, f[16], f[17], Co2, H2o, FlueN2, FlueO2), f[10]);

        // solid fuel: CO2, HCl, SO2, H2O, N2 and ash per lb of coal
        double[] s = CombUtil.CalcFuelRateS(1e6, 2000, 0, 0, 20, 0, 60, 60, 10.5, 2.8, 0.01, 0.02, 0.4, 8.1, 0.1,
                                            13000, 12500, 1, 0, 0, 0, 0, 0, 0, 0, 0);
        // At 20 % excess air, 2.1 lb of air per lb of coal adds 1.612 lb of N2 and 0.488 lb of O2.
        double sn2 = 8.1 + 10.5 * 0.2 * 0.767635, so2 = 10.5 * 0.2 * 0.232365, st = CombUtil.CalcFlueTemp(2000);
        double sflue = CombUtil.CalcFlueEnthapy(st, 2.8, 0.4, sn2, so2) + 0.01 * CombUtil.calchgas(11, st)
                     + 0.02 * CombUtil.calchgas(10, st) + 0.1 * CombUtil.calchgas(12, st);
        // Unlike the gas case, this coal balance carries no fuel sensible heat term.
        Assert.Equal(1e6, s[0] + s[6] - s[3] * sflue, 3);
    }

    [Fact] // job 6 rules: preheated air and the share of flue gas leaving at 350 F
    public void PreheatAndFlueSplitKeepTheBalance()
    {
        double[] cold = Rate(2000, 0, 60), hot = Rate(2000, 0, 800);
        Assert.True(hot[6] > 0);
        Assert.True(hot[0] < cold[0]);
        Assert.Equal(1e6, hot[0] + hot[6] + hot[3] * CombUtil.calchgas(8, 60) - hot[3] * Flue(hot[7]), 3);

        double[] half = Rate(2000, 50, 60);                        // half the flue gas leaves at 350 F
        // Flue loss is weighted by mass: half is taken at the flue temperature and half at 350 F.
        double loss = 0.5 * Flue(half[7]) + 0.5 * Flue(350);
        Assert.Equal(1e6, half[0] + half[6] + half[3] * CombUtil.calchgas(8, 60) - half[3] * loss, 3);
    }

    [Fact] // job 7: flame and flue temperatures solve the enthalpy balance
    public void FlameAndFlueTemperaturesMatchTheHeatAvailable()
    {
        double flame = CombUtil.CalcFlameTemp(Hhv, 0, 0, Co2, H2o, FlueN2, FlueO2);
        Assert.InRange(flame, 3300, 3600);
        Assert.Equal(Hhv, Flue(flame), 0.01);
        // With 1e6 of 2.9e6 Btu/hr taken up, the products keep 1 - 1/2.9, about 65.5 % of HHV or
        // 15642 Btu/lb.
        double flue = CombUtil.CalcFlueTemp(2.9e6, 1e6, Hhv, 0, 0, Co2, H2o, FlueN2, FlueO2);
        Assert.Equal(Hhv - Hhv * 1e6 / 2.9e6, Flue(flue), 0.01);
        // 50000 Btu over 10 lb of fuel leaves 5000 Btu per lb in the products.
        double exit = CombUtil.getFlueTenpNew(10, 50000, Co2, H2o, FlueN2, FlueO2, 1000);
        Assert.Equal(5000, Flue(exit), 0.01);
        Assert.Equal(0.24028, CombUtil.calaircp(32), 9);
        Assert.Equal(0.24597, CombUtil.calaircp(440), 9);
        Assert.Equal(250, CombUtil.calchgas(1, 1060), 5.0);          // air, 60 to 1060 F: about 250 Btu/lb
    }

    [Fact] // job 7 rule: every gas type's enthalpy is zero at 60 F but water vapour's latent heat
    public void GasEnthalpyIsReferredTo60F()
    {
        for (int g = 1; g <= 10; g++)
            if (g != 3) Assert.Equal(0.0, CombUtil.calchgas(g, 60), 0.1);
        Assert.Equal(1056, CombUtil.calchgas(3, 60), 1.0);
        double[] cp = { 0.194, 0.2, 0.19, 0.229 };
        // Types 11 to 14 use a constant cp, so 1000 F above 60 F gives exactly cp times 1000.
        for (int g = 11; g <= 14; g++) Assert.Equal(cp[g - 11] * 1000, CombUtil.calchgas(g, 1060), 9);
    }
}
