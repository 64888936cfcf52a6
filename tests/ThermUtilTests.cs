/*
 * Checks ThermUtil's wall heat-loss, transient-profile, opening-loss, load-heat and
 * film-coefficient methods against hand formulas and against each other. Shared static data
 * describe one two-layer furnace wall, which the Wall helper feeds to HeatLossT. Other tests build
 * their own inputs and write each expected value as the arithmetic that produces it. One test also
 * steps HeatTransCalcHC.SStransHC1.calctemp by hand and requires CalcTransProf to reproduce the
 * same profile.
 */
using System;
using ThermCalc;
using Xunit;

public class ThermUtilTests
{
    // A two-layer furnace wall: 4.5 in firebrick and 4.5 in insulation, k = a0 + a1*T in Btu-in/hr-ft2-F.
    static readonly double[] Thick = { 4.5, 4.5 }, Cp = { 0.25, 0.2 }, Rho = { 130, 20 };
    /// <summary>
    /// Row 0 holds a0 and row 1 holds a1 for each layer column, so firebrick at 1500 F has k = 1 +
    /// 0.0002*1500 = 1.3, as the kcalc check below expects.
    /// </summary>
    static readonly double[,] K = { { 1.0, 0.4 }, { 0.0002, 0.0001 }, { 0, 0 }, { 0, 0 }, { 0, 0 }, { 0, 0 } };
    /// <summary>
    /// Stefan-Boltzmann constant in Btu/hr-ft2-R4, applied to Rankine temperatures (1540 F + 460 =
    /// 2000 R).
    /// </summary>
    const double Sigma = 1.713e-9;

    /// <summary>
    /// Only the thicknesses, radius and shape type vary between calls; gas, ambient, slicing and
    /// emissivity stay fixed, so loss changes come from geometry alone.
    /// </summary>
    static double[] Wall(double[] thick, double sr, int shtype, out double hloss, out double hstore) =>
        ThermUtil.HeatLossT(2, 144, sr, thick, K, Cp, Rho, 1800, 70, 0.5, 0, 0.9, 0, shtype, 1, 1, 1, out hloss, out hstore);

    [Fact] // job 13: furnace wall heat loss and stored heat
    public void WallLossAgreesAcrossItsMethods()
    {
        // h holds three temperatures: the hot face, the interface and the cold face.
        double[] h = Wall(Thick, 0, 0, out double hloss, out double hstore);
        Assert.InRange(hloss, 50, 200);
        Assert.True(h[0] > h[1] && h[1] > h[2] && h[2] > 70);
        // With 0.5 in slices, each 4.5 in layer has 9 slices, so the wall has 19 nodes; t[0] is
        // the hot face and t[18] the cold face.
        double[] t = ThermUtil.HeatLossTF(2, 144, 0, Thick, K, Cp, Rho, 1800, 70, 0.5, 0, 0.9, 0, 0, 1, 1, 1);
        Assert.Equal(h[0], t[0]);
        Assert.Equal(h[2], t[18]);
        double stored = 0;
        // i / 9 selects layer 0 for slices 0 to 8 and layer 1 for slices 9 to 17. Each slice
        // stores heat at its mean node temperature, and the sum must equal hstore.
        for (int i = 0; i < 18; i++) stored += ThermUtil.HeatStore(Cp[i / 9], Rho[i / 9], (t[i] + t[i + 1]) / 2, 0.5);
        Assert.Equal(stored, hstore, 6);
        // the 3D form with the same air films gives the same wall
        double[] t3 = ThermUtil.HeatLossHL3D(2, new[] { 9, 9 }, 144, 0, Thick, K, Cp, Rho, 1800, 70, 0.5, 0, 0.9, 100, 0, 0.9,
                                             0, 0, 1, 1, 1, out double hl3, out _);
        // Array equality here is exact, so the 3D routine must build the same profile node for
        // node.
        Assert.Equal(t, t3);
        Assert.Equal(hloss, hl3, 9);
        Wall(new[] { 4.5, 9.0 }, 0, 0, out double thicker, out _);
        Assert.True(thicker < hloss);
        // fixed films of 15 and 250 Btu/hr-ft2-F on a 2 in layer of k = 1
        double[,] k1 = { { 1.0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } };
        // Series resistances: 2 in / k 1 = 2, plus 1/15 and 1/250 for the films. The loss is 900 /
        // 2.0707, about 434.6 Btu/hr-ft2.
        Assert.Equal(900 / (2 + 1.0 / 15 + 1.0 / 250), ThermUtil.HeatLossPipe(1, 144, 0, new[] { 2.0 }, k1, new[] { 0.25 }, new[] { 130.0 },
                     1000, 100, 0.5, 0, 0.9, 0, 0, 1, 1, 1), 9);
        // In mode 2, 300 F falls midway between two table points and gives 1.5; 2250 F falls
        // midway in the last interval and gives 6.5.
        Assert.Equal(1.5, ThermUtil.kcalc(300, new double[] { 1, 2, 3, 4, 5, 6 }, 1, 2), 12);
        Assert.Equal(6.5, ThermUtil.kcalc(2250, new double[] { 1, 2, 3, 4, 5, 8 }, 1, 2), 12);
        Assert.Equal(1.3, ThermUtil.kcalc(1500, new double[] { 1, 0.0002, 0, 0, 0, 0 }, 1, 1), 12);
        // 750 F lies halfway between 500 and 1000 F, so k lies halfway between 1 and 2.
        Assert.Equal(new[] { 1.5 }, ThermUtil.getk(new[] { 750.0 }, 1, 3, new[] { 500.0, 1000, 1500 }, new[] { 1.0, 2, 3 }));
    }

    [Fact] // job 13 rule: flat (shtype 0) against cylindrical (shtype 1) walls
    public void CylindricalWallTendsToFlatWall()
    {
        Wall(Thick, 0, 0, out double flat, out double flatStore);
        // At a radius of 1000 the curvature is negligible, so both the loss and the stored heat
        // must come within 1 % of the flat wall.
        Wall(Thick, 1000, 1, out double big, out double bigStore);
        Assert.Equal(flat, big, flat * 0.01);
        Assert.Equal(flatStore, bigStore, flatStore * 0.01);
        Wall(Thick, 6, 1, out double bore, out _);
        Assert.True(bore > flat);
        // Shape type 1 spreads a per-length value over the bore circumference: 12*100/(2π*6) is
        // about 31.8. Shape type 0 returns the value unchanged.
        Assert.Equal(12 * 100 / (2 * Math.PI * 6), ThermUtil.ConvH(100, 6, 0, 1), 12);
        Assert.Equal(100.0, ThermUtil.ConvH(100, 6, 0, 0));
        Assert.Equal(ThermUtil.HeatStore(0.25, 130, 1070, 12) * Math.PI * 12 / 12, ThermUtil.HeatStoreR(0.25, 130, 1070, 0, 12), 6);
        Assert.Equal(1.0, ThermUtil.CondLayerSingle(1000, 1.0, 1), 12);   // air leaves the layer alone
        Assert.True(ThermUtil.CondLayerSingle(1000, 1.0, 2) > 1.0);
    }

    [Fact] // job 14: transient wall profile, flat and cylindrical
    public void TransientProfileHeatsFromTheHotFace()
    {
        // Every row repeats 1.0 and 0.4, so conductivity stays constant however the rows are read.
        double[,] kt = { { 1.0, 0.4 }, { 1.0, 0.4 }, { 1.0, 0.4 }, { 1.0, 0.4 }, { 1.0, 0.4 }, { 1.0, 0.4 } };
        var start = new double[19];
        for (int i = 0; i < 19; i++) start[i] = 70;
        foreach (int shtype in new[] { 0, 1 })
        {
            double[] t = ThermUtil.CalcTransProf(12, 2, 0.5, Thick, start, kt, Cp, Rho, 60, 1800, shtype, 0, 1, 0, 0, 0, 0.9, 70);
            Assert.InRange(t[0], 500, 1800);
            for (int i = 1; i < 19; i++) Assert.True(t[i] <= t[i - 1] + 1e-9);
            // After the run the cold face must still sit at 70 F within 1e-6.
            Assert.Equal(70, t[18], 6);
        }
        // one 4.5 in layer of k = 1 in 0.5 in slices: the profile after sixty one-second explicit steps
        double[,] k1 = { { 1.0 }, { 1.0 }, { 1.0 }, { 1.0 }, { 1.0 }, { 1.0 } };
        double[] k = new double[10], cp = new double[10], rho = new double[10], steps = new double[10];
        for (int i = 0; i < 10; i++) { k[i] = 1; cp[i] = 0.25; rho[i] = 130; steps[i] = 70; }
        // Sixty explicit one-second steps over 10 nodes. CalcTransProf on the same single layer
        // must match each node to 9 places.
        for (int s = 0; s < 60; s++)
            steps = HeatTransCalcHC.SStransHC1.calctemp(k, cp, rho, k, cp, rho, steps, 2, 1, 0.5, 1800, 70, 10, 0, 0.9, 1, 0, 1, 0, 1, 1);
        double[] prof = ThermUtil.CalcTransProf(12, 1, 0.5, new[] { 4.5 }, start, k1, new[] { 0.25 }, new[] { 130.0 }, 60, 1800, 0, 1, 1, 0, 0, 0, 0.9, 70);
        for (int i = 0; i < 10; i++) Assert.Equal(steps[i], prof[i], 9);
    }

    [Fact] // job 15: opening and structure losses
    public void OpeningLossesByHand()
    {
        // (2000 R)^4 * Sigma / 144 is about 190.3 Btu/hr per sq in.
        double black = Math.Pow(2000, 4) * Sigma / 144;              // Btu/hr per sq in at 1540 F
        Assert.Equal(144 * 0.5 * black, ThermUtil.DoorLoss(1540, 144, 0.5), 6);
        Assert.Equal(144 * black, ThermUtil.GapLoss(1540, 144), 6);
        // The four opening types give different factors for the same 2 by 2 opening.
        Assert.Equal(0.6, ThermUtil.getViewFactor(1, 2, 2), 12);
        Assert.Equal(0.52, ThermUtil.getViewFactor(2, 2, 2), 12);
        Assert.Equal(0.68, ThermUtil.getViewFactor(3, 2, 2), 12);
        Assert.Equal(0.54, ThermUtil.getViewFactor(4, 2, 2), 12);
        Assert.Equal(0.6 * 144 * black, ThermUtil.OpenLoss(1, 1540, 2, 2, 144), 6);
        Assert.Equal(ThermUtil.getViewFactor(1, 2, 2) * ThermUtil.DoorLoss(1540, 1440, 0.5), ThermUtil.DoorLossNew(1540, 1440, 5, 2, 0.5), 6);
        Assert.Equal(0.6 * 2 * black, ThermUtil.SlotLoss(1540, 2, 2, 1), 6);
        Assert.Equal(0.6 * 12 * black, ThermUtil.SlotLossNew(1540, 2, 2, 1), 6);
        // Side area is π*d*L = 40π and one end is π*d²/4 = 4π sq in.
        double side = Math.PI * 4 * 10, end = Math.PI * 16 / 4;         // 4 in roll, 10 in exposed
        Assert.Equal((side + 2 * end) / 12 * black, ThermUtil.RollLoss(1540, 4, 10, 12), 6);
        Assert.Equal(2 * end / 12 * black, ThermUtil.RollLossEdge(1540, 4, 10, 12), 6);
        Assert.Equal((side + end) * black, ThermUtil.RollLossEnd(1540, 4, 10), 6);
        Assert.Equal(0.2000, ThermUtil.ViewFactorPl(1, 1, 1), 4);    // perpendicular squares on a common edge
        Assert.Equal(ThermUtil.ViewFactorPl(2, 1, 1), ThermUtil.ViewFactor(2, 0, 1, 1, 2), 12);
        Assert.Equal(0.0, ThermUtil.ViewFactor(2, 0, 1, 1, 0), 12);  // no strip, no view
        // 1/(1/0.8 + 1/0.8 - 1) = 1/1.5.
        Assert.Equal(2.0 / 3, ThermUtil.EquivEmiss(1, 0.8, 1, 0.8, 1), 12);  // parallel plates: 1/(1/e1 + 1/e2 - 1)
    }

    [Fact] // job 15 rule: DoorLossFort's fixed losses below 1200 F and above 2400 F, linear between
    public void FortDoorLossRanges()
    {
        // Below 1200 F and above 2400 F the loss is a fixed value per type; 1800 F lies midway and
        // gives 13500.
        Assert.Equal(10000, ThermUtil.DoorLossFort(1, 1000, 144), 9);
        Assert.Equal(13500, ThermUtil.DoorLossFort(1, 1800, 144), 9);
        Assert.Equal(17000, ThermUtil.DoorLossFort(1, 3000, 144), 9);
        Assert.Equal(50000, ThermUtil.DoorLossFort(2, 1200, 144), 9);
        Assert.Equal(100000, ThermUtil.DoorLossFort(2, 2400, 144), 9);
    }

    [Fact] // job 16: gas, fluid and pier heat loads
    public void LoadHeatByHand()
    {
        // 100 * 0.0763 * 0.2394 * 1000 is about 1826.6 for the 1000 F rise from 70 to 1070 F.
        Assert.Equal(100 * 0.0763 * 0.2394 * 1000, ThermUtil.GasHeat(1070, 0, 100), 9);
        Assert.Equal(ThermUtil.GasHeat(1070, 0, 100), ThermUtil.GasHeat2(1070, 70, 0, 100), 9);
        Assert.Equal(0.240, ThermUtil.getcpgas(0, 70), 3);           // air at 70 F
        Assert.Equal(0.075, ThermUtil.getrhogas(0, 70), 3);
        Assert.Equal(0.263, ThermUtil.getcpgas(0, 1000), 3);         // air at 1000 F
        double cp = (ThermUtil.getcpgas(0, 70) + ThermUtil.getcpgas(0, 1070)) / 2;
        // GasHeatIT takes density at 70 F and the mean of cp at the two end temperatures.
        Assert.Equal(100 * ThermUtil.getrhogas(0, 70) * cp * 1000, ThermUtil.GasHeatIT(1070, 0, 100, 70), 9);
        Assert.Equal(5000, ThermUtil.FluidHeatIT(0, 100, 70, 170), 9);
        Assert.Equal(4 * 50 * 0.11 * 1000, ThermUtil.PierHeat(70, 1070, 50, 4, 1), 9);
    }

    [Fact] // job 17: convection and radiation coefficients
    public void CoefficientsByHand()
    {
        // Re is about 10450, well inside the laminar branch.
        double re = 60 * 5 * 1.0 / 0.0287;                           // air at 500 F, 5 ft/min, len 1
        Assert.Equal(0.664 * 0.0246 * Math.Pow(0.68, 0.333) * Math.Sqrt(re), ThermUtil.Calchconv(1, 1, 1, 5, 500, 70, 1), 12);
        // 0.8 * 1.714e-9 * 1.5e13 / 1000 is about 20.6 Btu/hr-ft2-F over the 1000 F difference.
        Assert.Equal(0.8 * 1.714e-9 * (Math.Pow(2000, 4) - Math.Pow(1000, 4)) / 1000, ThermUtil.Calchrad(0.8, 1540, 540), 9);
    }

    [Fact] // job 17 rule: Calchconv3D's flow types, and its gas numbering one below Calchconv's
    public void Convection3DFlowTypes()
    {
        // slow holds Re of about 376300 and fast holds about 3763, one on each side of 200000.
        double slow = 60 * 5 * 36 / 0.0287, fast = slow / 100;       // Re above and below 200000
        Assert.Equal(ThermUtil.CALC_HTX_COEFF_L(1, 0.0246, 36, 0.68, fast), ThermUtil.Calchconv3D(0, 1, 1, 0.05, 500, 70, 36), 12);
        Assert.Equal(ThermUtil.CALC_HTX_COEFF_T(1, 0.0246, 36, 0.68, slow), ThermUtil.Calchconv3D(0, 1, 1, 5, 500, 70, 36), 9);
        Assert.Equal(ThermUtil.CALC_HTX_COEFF_TL(1, 0.0246, 36, 0.68, fast), ThermUtil.Calchconv3D(0, 2, 1, 0.05, 500, 70, 36), 12);
        Assert.Equal(ThermUtil.CALC_HTX_COEFF_TT(1, 0.0246, 36, 0.68, slow), ThermUtil.Calchconv3D(0, 2, 1, 5, 500, 70, 36), 12);
        // Flow type 3 evaluates its correlation at 2.5 times the Reynolds number.
        Assert.Equal(ThermUtil.CALC_HTX_COEFF_TB(1, 0.0246, 36, 0.68, 2.5 * slow), ThermUtil.Calchconv3D(0, 3, 1, 5, 500, 70, 36), 12);
        double free = ThermUtil.Calchconv3D(0, 0, 1, 5, 500, 70, 36);
        Assert.True(free > 0);
        Assert.Equal(free, ThermUtil.Calchconv3D(0, 0, 1, 500, 500, 70, 36));   // free flow ignores velocity
        // Surface type 3 scales the free-convection value by 0.27/0.59.
        Assert.Equal(free * 0.27 / 0.59, ThermUtil.Calchconv3D(0, 0, 3, 5, 500, 70, 36), 12);
        // Gas 0 in Calchconv3D must equal gas 1 in Calchconv for flow types 0 to 3.
        for (int f = 0; f < 4; f++)
            Assert.Equal(ThermUtil.Calchconv3D(0, f, 1, 5, 500, 70, 36), ThermUtil.Calchconv(1, f, 1, 5, 500, 70, 36));
    }
}
