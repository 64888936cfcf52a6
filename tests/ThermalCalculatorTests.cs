using System;
using Xunit;
using T = ThermalCalculator;

public class ThermalCalculatorTests
{
    [Fact] // job 1: part geometry
    public void GeometryGivesMassAreaAndRv()
    {
        Assert.Equal(2.0, T.CalcSphRv(4), 12);                     // a sphere's Rv is d/2
        Assert.Equal(1.0, T.CalcRectRv(2, 2, 2), 12);              // a cube's Rv is half its side
        Assert.Equal(1.0, T.CalcCylRv(2, 2), 12);                  // so is a cylinder's with length = diameter
        Assert.Equal(T.CalcCylRv(5, 3), T.CalcAnCylRv(5, 3, 0), 12);
        Assert.Equal(1.0, T.CalcUndShpRv(8, 24), 12);
        // 0.28 × 10 × 5 × 2 = 28.
        Assert.Equal(28.0, T.CalcRectMass(0.28, 10, 5, 2), 12);
        // Density 1 times π d³ / 6 with d = 2 gives 4π/3.
        Assert.Equal(Math.PI * 8 / 6, T.CalcSphMass(1, 2), 12);
        // An annulus weighs the outer cylinder less the bore.
        Assert.Equal(T.CalcCylMass(1, 5, 3) - T.CalcCylMass(1, 5, 1), T.CalcAnCylMass(1, 5, 3, 1), 12);
        Assert.Equal(24.0, T.CalcRectArea(2, 2, 2), 12);
        Assert.Equal(4 * Math.PI, T.CalcSphArea(2), 12);
        Assert.Equal(T.CalcCylArea(5, 3), T.CalcAnCylArea(5, 3, 0), 12);
    }

    [Fact] // job 2: gas properties and convection
    public void ConvectionUsesTheFilmTemperatureAndGasTables()
    {
        Assert.Equal(0.0246, T.GasProp_kg(0, 500), 12);
        Assert.Equal(0.063, T.GasProp_mug(6, 1000), 3);            // CO2-bearing gas: about 0.063
        double len = T.intoft(6);
        Assert.Equal(0.5, len, 12);
        // Type 0 divides inches by 12; type 1 divides centimetres by 30.48.
        Assert.Equal(2.0, T.ConvL(0, 24), 12);
        Assert.Equal(1.0, T.ConvL(1, 30.48), 12);
        double re = T.CalcReN(2, 20, 900, len);
        // Re = 60 × velocity × length / viscosity at 900.
        Assert.Equal(60.0 * 20 * len / T.GasProp_mug(2, 900), re, 9);
        Assert.Equal(T.Calchconv2(2, 20, 900, len), T.Calchconv(2, 900, T.CalcNuN(2, 900, re), len), 12);
        // LMTD of 1430 and 500 is 930 / ln 2.86 ≈ 885, so the film is at about 615.
        double film = 1500 - T.CalcLMTD(70, 1000, 1500);
        Assert.Equal(T.Calchconv2(0, 10, film, 1), T.CalcHconv(0, 10, 1500, 70, 1000, 1), 12);
        // 0.5 in round jets on a 4 in square pitch: the area ratio is π/4 × 0.25 / 16 ≈ 0.049, and
        // the 3 in height is 6 diameters.
        double round = T.Calchconv(0, film, T.CalcNuNJetRound(0, film, T.CalcReN(0, 100, film, T.intoft(0.5)),
                                   Math.PI / 4 * 0.25 / 16, 6), T.intoft(0.5));
        Assert.Equal(round, T.CalcHconvJet(0, 100, 1500, 70, 1000, 0.5, 4, 3, 1), 12);
        // round jets at f 0.01 and height 6 d: the height factor is (1 + 1)^-0.05
        Assert.Equal(Math.Pow(2, -0.05) * 0.078 * Math.Pow(T.GasProp_prg(0, 500), 0.42), T.CalcNuNJetRound(0, 500, 1, 0.01, 6), 12);
        // slot jets 0.5 in wide, 4 in apart, 3 in high: Martin's correlation on the hydraulic diameter, 1 in
        double f0 = Math.Pow(60 + 4 * Math.Pow(3 / (2 * 0.5) - 2, 2), -0.5), fs = 0.5 / 4;
        double slot = 2.0 / 3 * Math.Pow(f0, 0.75) * Math.Pow(2 * T.CalcReN(0, 100, film, T.intoft(1)) / (fs / f0 + f0 / fs), 0.67)
                    * Math.Pow(T.GasProp_prg(0, film), 0.42);
        Assert.Equal(T.Calchconv(0, film, slot, T.intoft(1)), T.CalcHconvJet(0, 100, 1500, 70, 1000, 0.5, 4, 3, 2), 9);
        // Jet type 3 yields 0.
        Assert.Equal(0.0, T.CalcHconvJet(0, 100, 1500, 70, 1000, 0.5, 4, 3, 3));
    }

    [Fact] // job 2 rule: laminar below Re 200000, turbulent from there on
    public void NusseltSwitchesToTurbulentAtRe200000()
    {
        double pr = T.GasProp_prg(0, 500);
        Assert.Equal(0.664 * Math.Pow(pr, 0.333) * Math.Sqrt(199999), T.CalcNuN(0, 500, 199999), 9);
        Assert.Equal(0.036 * Math.Pow(pr, 0.43) * (Math.Pow(200000, 0.8) - 9200), T.CalcNuN(0, 500, 200000), 9);
        // Velocity Re × 0.0287 / 60 makes Re exactly 1e5, or 3e5 on the next line.
        Assert.Equal(T.CALC_HTX_COEFF_L(0.0246, 1, pr, 1e5), T.Calchconv2(0, 1e5 * 0.0287 / 60, 500, 1), 12);
        Assert.Equal(T.CALC_HTX_COEFF_T(0.0246, 1, pr, 3e5), T.Calchconv2(0, 3e5 * 0.0287 / 60, 500, 1), 9);
    }

    [Fact] // job 3: radiation coefficients
    public void RadiationCoefficientGivesStefanBoltzmannFlux()
    {
        double h = T.Calchrad2(0.8, 540, 1540);
        Assert.Equal(0.8 * 1.714e-9 * (Math.Pow(2000, 4) - Math.Pow(1000, 4)), h * 1000, 6);
        // The mean of 440 and 640 is 540, the temperature passed to Calchrad2.
        Assert.Equal(h, T.Calchrad(0, 0.8, 440, 640, 1540), 12);  // part temperature is the mean of itemp and ftemp
        Assert.Equal(h, T.CalcHrad(0.8, 440, 640, 1540), 12);
    }

    [Fact] // job 4: heat-up time and temperature ratio
    public void HeatUpTimeAndThetaInvertEachOther()
    {
        double a = T.CalcAlpha(25, 0.12, 490);
        // alpha = k / (cp ρ) = 25 / 58.8 ≈ 0.425.
        Assert.Equal(25 / (0.12 * 490), a, 12);
        double lx = T.intoft(1);
        double bi = T.CalcBiotX(25, 10, lx);
        // Biot = h L / k = 10 × (1/12) / 25 ≈ 0.0333.
        Assert.Equal(10 * lx / 25, bi, 12);
        Assert.Equal(bi, T.CalcBiotY(25, 10, lx));
        double theta = T.CalcTargTheta(70, 1500, 1600);
        double c1 = T.CalcC1(1, bi), lam = T.CalcLamda(1, bi);
        double minutes = T.calc_htime(a, theta, lx, c1, lam);
        Assert.InRange(minutes, 60, 120);
        Assert.Equal(theta, T.calc_theta(a, minutes, lx, c1, lam), 9);
        Assert.Equal(Math.PI / 2, T.CalcLamda(3, 1), 4);            // sphere at Biot 1: pi/2 and 4/pi
        Assert.Equal(4 / Math.PI, T.CalcC1(3, 1), 4);

        double beta = T.CalcBeta(0.12, 10, 2, 20);
        double lumped = T.calc_htimeLM(beta, 0.3);
        Assert.Equal(0.3, T.calc_theta_LM(10, 2, 0.12, 20, lumped), 9);

        // The first argument picks row 1, so k = 20 + 0.01 × 500 = 25.
        Assert.Equal(25.0, T.kcalc(1, 500, new double[,] { { 0, 0 }, { 20, 0.01 } }), 12);
        Assert.Equal(0.15, T.cpcalc(0, 500, new double[,] { { 0.1, 0.0001 } }), 12);
        Assert.Equal(T.kcalc(1, 500, new double[,] { { 0, 0 }, { 20, 0.01 } }), T.kcalcn(500, 20, 0.01));
        Assert.Equal(0.15, T.cpcalcn(500, 0.1, 0.0001), 12);
    }

    [Fact] // job 4 and 5 guards: zero length, zero temperature difference, table ends
    public void GuardBranchesHoldTheirValues()
    {
        // Zero length returns a 1e7 time and theta 1 rather than dividing by zero.
        Assert.Equal(1.0e7, T.calc_htime(0.4, 0.5, 0, 1, 1));
        Assert.Equal(1.0, T.calc_theta(0.4, 10, 0, 1, 1));
        Assert.Equal(1.0, T.calc_theta_rct(0.4, 10, 0, 1, 0));
        Assert.Equal(1.0, T.calc_theta_cyl(0.4, 10, 0, 1, 0));
        Assert.Equal(1.0, T.calc_theta_sph(0.4, 10, 0, 1, 0));
        Assert.Equal(1.0, T.calc_theta_rct_short(0.4, 10, 0, 1, 0));
        Assert.Equal(0.0, T.CalcLMTD(70, 1000, 1000));             // no difference at the end
        Assert.Equal(0.0, T.CalcLMTD(1000, 70, 1000));             // nor at the start
        // Equal differences would give 0/0 in the log mean; the common difference is returned.
        Assert.Equal(930.0, T.CalcLMTD(70, 70, 1000));             // equal differences: the common difference
        Assert.Equal(0.0246, T.GasProp_kg(0, 100));                // held at the table's ends
        Assert.Equal(0.0578, T.GasProp_kg(0, 4000));
        Assert.Equal(5.0, T.interpolate(new double[] { 1, 2, 3 }, new double[] { 4, 5, 6 }, 3, 2));
    }

    [Fact] // job 5: the six-term series tend to the one-term solution at long times
    public void TransientSeriesMatchOneTermSolutions()
    {
        // Time is in minutes: 0.4 × 5/60 × 144 = 4.8.
        double a = 0.4, lx = 1.0 / 12, tm = 5;                      // Fourier number 4.8, Biot 1
        Assert.Equal(T.calc_theta(a, tm, lx, T.CalcC1(1, 1), T.CalcLamda(1, 1)), T.calc_theta_rct(a, tm, lx, 1, 0), 6);
        Assert.Equal(T.calc_theta(a, tm, lx, T.CalcC1(2, 1), T.CalcLamda(2, 1)), T.calc_theta_cyl(a, tm, lx, 1, 0), 8);
        Assert.Equal(T.calc_theta(a, tm, lx, 4 / Math.PI, Math.PI / 2), T.calc_theta_sph(a, tm, lx, 1, 0), 8);
        // Six terms stop short of 1 at time zero.
        Assert.Equal(0.9968, T.calc_theta_rct(a, 0, lx, 1, 0), 3);  // at time zero the centre is still at start
        // the short-time form agrees with the series early on, at the centre and at the surface
        Assert.Equal(1.0, T.calc_theta_rct_short(a, 0.01, lx, 1, 0), 9);
        Assert.Equal(T.calc_theta_rct(a, 0.5, lx, 1, 2), T.calc_theta_rct_short(a, 0.5, lx, 1, 2), 0.01);
        // early on, a sphere's centre heats the faster the higher the Biot number, through each row from 1 to 2
        for (double bi = 1.1; bi < 2; bi += 0.1)
            Assert.True(T.calc_theta_sph(a, 0.05, lx, bi, 0) < T.calc_theta_sph(a, 0.05, lx, bi - 0.1, 0));
    }

    [Fact] // job 5: erf and Bessel functions against their tables, both argument ranges
    public void SpecialFunctionsMatchTables()
    {
        Assert.Equal(0.5205, T.erf(0.5), 4);
        Assert.Equal(-T.erf(0.5), T.erf(-0.5), 12);
        Assert.Equal(0.4795, T.erfc(0.5), 4);
        Assert.Equal(0.0, T.BesselJ0(2.4048), 4);                  // first zeros
        Assert.Equal(0.0, T.BesselJ1(3.8317), 4);
        Assert.Equal(0.0, T.BesselY0(0.8936), 4);
        Assert.Equal(0.0, T.BesselY1(2.1971), 4);
        Assert.Equal(0.7652, T.BesselJ0(1), 4);
        Assert.Equal(-0.7812, T.BesselY1(1), 4);
        Assert.Equal(-0.2459, T.BesselJ0(10), 4);                  // x >= 8: asymptotic branch
        Assert.Equal(0.0435, T.BesselJ1(10), 4);
        Assert.Equal(0.0557, T.BesselY0(10), 4);
        Assert.Equal(0.2490, T.BesselY1(10), 4);
        // x = 8 sits on the boundary of the asymptotic branch.
        Assert.Equal(-0.1580605, T.BesselY1(8), 7);
    }
}
