using System;
using HeatLossCalcNu;
using Xunit;

public class SSHLossTests
{
    // Two 4.5 in layers in 0.5 in slices, conductivity in Btu-in/hr-ft2-F: 1.2 firebrick, 0.4 insulation.
    static double[,] Kl(int rows, bool table)
    {
        var k = new double[rows, 2];
        // Tables fill every row with the same value, so any lookup returns it. The polynomial form
        // gets only row 0, with the higher terms left at zero.
        for (int i = 0; i < (table ? rows : 1); i++) { k[i, 0] = 1.2; k[i, 1] = 0.4; }
        return k;
    }

    /// <summary>
    /// The firebrick layer is 9 slices of 0.5 in and the outer layer gets outer * 2 slices, so 4.5
    /// in gives 18 slices and 19 temperatures.
    /// </summary>
    static double[] Wall(double sr, double outer, int shtype, int rows, int condcalc, out double hloss) =>
        SSHLoss.HeatLossT(2, new[] { 9, (int)(outer * 2) }, sr, new[] { 4.5, outer }, Kl(rows, condcalc > 1),
                          new[] { 0.25, 0.2 }, new[] { 130.0, 20 }, 1800, 70, 0.5, 0, 0.9, 0, 0, shtype, 0, 0,
                          condcalc, out hloss);

    [Fact] // job 8: steady loss through a flat layered wall
    public void FlatWallObeysFourierInEverySlice()
    {
        double[] t = Wall(0, 4.5, 0, 6, 1, out double hloss);
        Assert.InRange(hloss, 50, 200);
        Assert.InRange(t[0], 1700, 1800);
        for (int j = 0; j < 18; j++)
        {
            Assert.True(t[j + 1] < t[j]);
            // Each slice carries the whole loss as dT * k / 0.5 in, with k switching from 1.2 to
            // 0.4 at slice 9.
            Assert.Equal(hloss, (t[j] - t[j + 1]) * (j < 9 ? 1.2 : 0.4) / 0.5, 6);
        }
        // the cold face passes the loss to 70 F air by radiation and free convection
        double film = SSHLoss.Calchrad(0.9, t[18], 70) + SSHLoss.Calchconv(0, 0, 0, 0, (t[18] + 70) / 2, 70, 36);
        // The film is taken at the mean of the cold face and the air, and the tolerance is 0.1
        // Btu/hr-ft2.
        Assert.Equal(hloss, (t[18] - 70) * film, 0.1);
        Wall(0, 9, 0, 6, 1, out double thicker);
        Assert.True(thicker < hloss);
    }

    [Fact] // job 8 rule: condcalc 1 polynomial, 2 and 3 tables agree for a constant conductivity
    public void ConductivityTablesAgreeWithThePolynomial()
    {
        Wall(0, 4.5, 0, 6, 1, out double poly);
        Wall(0, 4.5, 0, 6, 2, out double table6);
        Wall(0, 4.5, 0, 8, 3, out double table8);
        Assert.Equal(poly, table6, 9);
        Assert.Equal(poly, table8, 9);
        Assert.Equal(1.5, SSHLoss.kcalc(300, new double[] { 1, 2, 3, 4, 5, 6 }, 0, 2, 0), 12);      // 100, 500 F
        Assert.Equal(1.5, SSHLoss.kcalc(300, new double[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 0, 3, 0), 12); // 200, 400 F
        Assert.Equal(6.5, SSHLoss.kcalc(2250, new double[] { 1, 2, 3, 4, 5, 8 }, 0, 2, 0), 12);     // 2000, 2500 F
        // 750 F lies halfway between 500 and 1000, giving 1.5. 2000 F is beyond the table and
        // extrapolates along the last segment to 4.0.
        Assert.Equal(new[] { 1.5, 4.0 }, SSHLoss.getk(new[] { 750.0, 2000 }, 2, 3, new[] { 500.0, 1000, 1500 }, new[] { 1.0, 2, 3 }));
        Assert.Equal(30.0, SSHLoss.interpolate(new[] { 0.0, 1, 2 }, new[] { 0.0, 10, 20 }, 3, 3));  // extrapolates above
        Assert.Equal(0.0, SSHLoss.interpolate(new[] { 0.0, 1, 2 }, new[] { 0.0, 10, 20 }, 3, -1));  // held below
    }

    [Fact] // job 8 rule: a cylindrical wall of large radius loses what a flat one does
    public void CylindricalWallTendsToFlatWall()
    {
        Wall(0, 4.5, 0, 6, 1, out double flat);
        Wall(1000, 4.5, 1, 6, 1, out double line);                 // Btu/hr per ft of length
        // ConvH turns a loss per ft of length into one per ft2. At a 1000 in radius it must land
        // within 1 % of the flat wall.
        Assert.Equal(flat, SSHLoss.ConvH(line, 1000, 0, 1), flat * 0.01);
        Wall(6, 4.5, 1, 6, 1, out double pipe);
        Assert.True(SSHLoss.ConvH(pipe, 6, 0, 1) > flat);           // flux at a small bore is higher
        // With the last argument 0, the value comes back unchanged.
        Assert.Equal(flat, SSHLoss.ConvH(flat, 6, 0, 0));
        // A 12 in ring at 1000 in radius, divided by its circumference 2 pi * 1000 / 12, about
        // 523.6 ft, approaches a flat 12 in slab.
        double ring = SSHLoss.HeatStoreR(0.25, 130, 1070, 1000, 1012) / (2 * Math.PI * 1000 / 12);
        Assert.Equal(SSHLoss.HeatStore(0.25, 130, 1070, 12), ring, ring * 0.01);
        // 0.25 * 130 * 1000 F * 1 ft = 32500 Btu/ft2.
        Assert.Equal(32500, SSHLoss.HeatStore(0.25, 130, 1070, 12), 9);
    }

    [Fact] // job 8 rule: forced (fctype 1) laminar and turbulent, free (fctype 0) by surface
    public void ConvectionCoefficientFollowsFlowAndSurface()
    {
        // 5 ft/min is 300 ft/hr. Over 3 ft and 0.0287 ft2/hr this gives Re of about 31360, and 500
        // ft/min gives about 3.1e6 for the turbulent case.
        double re = 60 * 5 * 3 / 0.0287;                            // air at 500 F, 5 ft/min, 36 in
        Assert.Equal(SSHLoss.CALC_HTX_COEFF_L(0, 0.0246, 3, 0.68, re), SSHLoss.Calchconv(0, 1, 0, 5, 500, 70, 36), 12);
        Assert.Equal(SSHLoss.CALC_HTX_COEFF_T(0, 0.0246, 3, 0.68, re * 100), SSHLoss.Calchconv(0, 1, 0, 500, 500, 70, 36), 9);
        double vertical = SSHLoss.Calchconv(0, 0, 0, 0, 200, 70, 36);
        // The 200 F argument is the film temperature, so the surface sits at 2 * 200 - 70 = 330 F,
        // 260 F above the air. 660 is the film temperature in Rankine.
        double gr = 32.2 * 3600 / 660 * (2 * 200 - 70 - 70) * Math.Pow(3, 3) / (0.0287 * 0.0287);  // 36 in is 3 ft
        Assert.Equal(0.59 * 0.0246 / 3 * Math.Pow(0.68 * gr, 0.25), vertical, 12);
        // Surface types 1 and 2 only change the 0.59 coefficient, to 0.54 and 0.27.
        Assert.Equal(vertical * 0.54 / 0.59, SSHLoss.Calchconv(0, 0, 1, 0, 200, 70, 36), 12);
        Assert.Equal(vertical * 0.27 / 0.59, SSHLoss.Calchconv(0, 0, 2, 0, 200, 70, 36), 12);
        // 1540 F and 540 F are 2000 R and 1000 R, and h = e * sigma * (T1^2 + T2^2) * (T1 + T2).
        Assert.Equal(0.8 * 0.1714e-8 * (Math.Pow(2000, 2) + Math.Pow(1000, 2)) * 3000, SSHLoss.Calchrad(0.8, 1540, 540), 9);
    }

    [Fact] // job 8 rule: gas in the pores changes a layer's conductivity, air leaves it alone
    public void GasInTheLayerShiftsConductivity()
    {
        Assert.Equal(1.0, SSHLoss.CondLayerSingle(1000, 1.0, 0, 0), 12);
        // Gas type 4 raises a k of 1.0 by 12 * (0.2219 - 0.0329) * 0.8^0.33, about 2.11.
        Assert.Equal(1.0 + 12 * (0.2219 - 0.0329) * Math.Pow(0.8, 0.33), SSHLoss.CondLayerSingle(1000, 1.0, 4, 0), 9);
        Assert.Equal(SSHLoss.CondLayerSingle(1000, 1.0, 4, 0), SSHLoss.kcalc(1000, new double[] { 1, 0, 0, 0, 0, 0 }, 4, 1, 0), 12);
        double[] temp = { 0, 500, 1000, 1500 }, k = { 0.5, 1, 2, 3 };
        // Modes 0 and 1 interpolate linearly: 750 F is halfway between k values of 1 and 2.
        Assert.Equal(1.5, SSHLoss.CondLayer(2, 750, temp, k, 0), 12);
        Assert.Equal(1.5, SSHLoss.CondLayer(2, 750, temp, k, 1), 12);
        Assert.True(SSHLoss.CondLayer(2, 750, temp, k, 2) > 1.5);
    }
}
