using HeatTransCalcHC;
using Xunit;

// SStransHC2 and SStransHCQC keep the inner radius in a static field: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HeatTransCalcTests
{
    // A 9 in refractory wall in 10 nodes 1 in apart: k in Btu-in/hr-ft2-F, cp in Btu/lb-F, rho in lb/ft3.
    const int N = 10;
    static double[] Fill(double v) { var a = new double[N]; for (int i = 0; i < N; i++) a[i] = v; return a; }
    static readonly double[] K = Fill(1.2), Cp = Fill(0.25), Rho = Fill(130), Cold = Fill(70);

    // Hot-face coefficient of the explicit steps, Btu/hr-ft2-F: radiation plus forced convection (none in still gas).
    static readonly double HotFace = htcoeff.Calchrad(0.9, 70, 1800) + htcoeff.Calchconv(0, 1, 0, 0, 935, 1800, 36);

    static double[] Explicit(double dtsec) =>
        SStransHC1.calctemp(K, Cp, Rho, K, Cp, Rho, Cold, 0, dtsec, 1, 1800, 70, N, 0, 0.9, 1, 0, 0, 0, 1, 1);

    // One 60 s Crank-Nicolson step of the flat wall from 70 F, 1800 F gas on the hot side.
    static readonly double[] CrankNicolson = SStransHC.calctemp(K, Cp, Rho, Cold, 0, 60, 1, 1800, 70, N, 0, 0, 0, 0.9, 0, 0, 0, 1);

    [Fact] // job 9: Crank-Nicolson step, boundary coefficients from HeatLossCalcNu.SSHLoss
    public void CrankNicolsonStepHeatsTheHotFaceFirst()
    {
        double[] t = CrankNicolson;
        Assert.True(t[0] > 70);
        // Heat enters only at node 0, so after one step the profile falls steadily toward the cold
        // face.
        for (int i = 1; i < N; i++) Assert.True(t[i] <= t[i - 1]);
        // a 500 F wall cooling in 70 F air on both faces, the same film on each, cools alike on both
        double[] both = SStransHC.calctemp(K, Cp, Rho, Fill(500), 0, 60, 1, 70, 70, N, 0, 0, 100, 0.9, 1, 0, 0, 0);
        // Equal films on both faces make the profile symmetric, so the two face nodes agree to 9
        // places.
        Assert.Equal(both[0], both[N - 1], 9);
        // A cylinder of 1e6 in radius reproduces the flat cold face to 3 places.
        Assert.Equal(both[N - 1], SStransHC.calctempC(1e6, K, Cp, Rho, Fill(500), 0, 60, 1, 70, 70, N, 0, 0, 100, 0.9, 1, 0, 0, 0)[N - 1], 3);
    }

    [Fact] // job 9 rule: a cylinder of very large radius steps like a flat wall; the tridiagonal solver
    public void CylinderStepTendsToFlatStep()
    {
        double[] flat = CrankNicolson;
        double[] big = SStransHC.calctempC(1e6, K, Cp, Rho, Cold, 0, 60, 1, 1800, 70, N, 0, 0, 0, 0.9, 0, 0, 0, 1);
        for (int i = 0; i < N; i++) Assert.Equal(flat[i], big[i], 3);
        // At a 6 in bore, the hot face warms less in the same step than the flat wall does.
        Assert.True(SStransHC.calctempC(6, K, Cp, Rho, Cold, 0, 60, 1, 1800, 70, N, 0, 0, 0, 0.9, 0, 0, 0, 1)[0] < flat[0]);

        // The system has sub-diagonal {0,1,1}, diagonal 2 and super-diagonal {1,1,0}. Its solution
        // is {1, 2, 3}, and multiplying back must return the right side {4, 8, 8}.
        double[,] a = { { 2, 1, 0 }, { 1, 2, 1 }, { 0, 1, 2 } };
        double[] x = SStransHC.thomas_alg(new double[] { 0, 1, 1 }, new double[] { 2, 2, 2 }, new double[] { 1, 1, 0 },
                                          new double[] { 4, 8, 8 }, 3);
        double[,] f = SStransHC.matmult(a, new double[,] { { x[0] }, { x[1] }, { x[2] } }, 3);
        Assert.Equal(new[] { 4.0, 8, 8 }, new[] { f[0, 0], f[1, 0], f[2, 0] }, new Tolerance());
    }

    [Fact] // jobs 10 and 12: an explicit step stores exactly the heat the hot face takes in
    public void ExplicitStepStoresTheHeatTheHotFaceTakesIn()
    {
        // The wall starts at 70 F throughout, so in the first second heat flows only through the
        // hot face, across a 1730 F difference.
        double taken = HotFace * (1800 - 70) / 3600;                 // Btu/ft2 in one second
        double[] flat = Explicit(1);
        Assert.True(flat[0] > 70);
        Assert.Equal(taken, SStransHCQ.calqstore(Cp, Rho, Cp, Rho, flat, 1, N, 70), 9);

        // Per ft2 of the 6 in bore, the cylindrical step stores the same heat as the flat one.
        double[] pipe = SStransHC2.calctemp(6, K, Cp, Rho, K, Cp, Rho, Cold, 0, 1, 1, 1800, 70, N, 0, 0.9, 1, 1, 0, 0, 1, 1);
        Assert.True(pipe[0] > 70);
        Assert.Equal(taken, SStransHCQC.calqstore(6, Cp, Rho, Cp, Rho, pipe, 1, N, 70), 9);
        double[] nearlyFlat = SStransHC2.calctemp(1e6, K, Cp, Rho, K, Cp, Rho, Cold, 0, 1, 1, 1800, 70, N, 0, 0.9, 1, 1, 0, 0, 1, 1);
        Assert.Equal(flat[0], nearlyFlat[0], 4);

        // Ten 1 in layers of one material must step exactly as the single wall does.
        double[] layered = SStransHC1.calctempmultilayer(K, K, Cp, Rho, Cold, 0, 1, Fill(1), 1800, 70, N, 0, 0.9, 1, 0, 0, 0, 1, 1);
        Assert.Equal(flat, layered, new Tolerance());

        // a wall at 200 F in 200 F gas loses only through its cold face: radiation and a vertical surface's free convection
        double[] cooled = SStransHC1.calctemp(K, Cp, Rho, K, Cp, Rho, Fill(200), 0, 1, 1, 200, 70, N, 0, 0.9, 1, 0, 0, 1, 1, 1);
        // The film is taken at 135 F, the mean of 200 and 70 F. The face loses h times 130 F for
        // one second, so stored heat drops by h * 130 / 3600 Btu/ft2.
        double h = htcoeff.Calchrad(0.9, 200, 70) + htcoeff.Calchconv(0, 0, 1, 0, 135, 70, 36);
        Assert.Equal(h * 130 / 3600, SStransHCQ.calqstore(Cp, Rho, Cp, Rho, Fill(200), 1, N, 70)
                                     - SStransHCQ.calqstore(Cp, Rho, Cp, Rho, cooled, 1, N, 70), 9);
    }

    [Fact] // job 10 rule: the layered step conducts as the flat one inside the wall, and mirrors its top and bottom
    public void LayeredStepMatchesFlatInsideAndMirrors()
    {
        var curved = new double[N];
        // The profile 70 + 10 i^2 F gives every interior node a nonzero conduction term. Only
        // nodes at least two from either face are compared.
        for (int i = 0; i < N; i++) curved[i] = 70 + 10 * i * i;
        double[] flat = SStransHC1.calctemp(K, Cp, Rho, K, Cp, Rho, curved, 0, 1, 1, 1800, 70, N, 0, 0.9, 1, 0, 0, 0, 1, 1);
        double[] layered = SStransHC1.calctempmultilayer(K, K, Cp, Rho, curved, 0, 1, Fill(1), 1800, 70, N, 0, 0.9, 1, 0, 0, 0, 1, 1);
        for (int i = 2; i < N - 2; i++) Assert.Equal(flat[i], layered[i], 9);

        // 1 in outer layers, 2 in next to them; 70 F faces and a 500 F core
        double[] thick = { 1, 2, 1, 1, 1, 1, 2, 1, 1, 1 }, told = Fill(500);
        told[0] = told[1] = told[N - 2] = told[N - 1] = 70;
        double[] t = SStransHC1.calctempmultilayer(K, K, Cp, Rho, told, 0, 1, thick, 70, 70, N, 0, 0.9, 0, 0, 0, 1, 1, 1);
        // Both gases are at 70 F, so heat reaches the faces only from the 500 F core, lifting node
        // 1 above 70.
        Assert.True(t[1] > 70);
        Assert.Equal(t[1], t[N - 2], 9);
    }

    [Fact] // job 10 rule: a time step longer than the stable one is cut down
    public void ExplicitStepIsCappedAtTheStableStep()
    {
        // A 1e6 s step is far past the stable one. Once it is cut down, no node may fall below 70
        // F or rise above the 1800 F gas.
        double[] t = Explicit(1e6);
        foreach (double v in t) Assert.InRange(v, 70 - 1e-9, 1800);
    }

    [Fact] // job 11: melting loads, latent heat held at the melt temperature
    public void MeltingNodeHoldsAtMeltTemperature()
    {
        double[] told = Fill(70);
        double[] plain = SStransHC1.calctempMelt(K, Cp, Rho, K, Cp, Rho, told, 0, 1, 1, 1800, 0, N, 0, 0.9, 1, 0, 0, 0, 1, 1, 36);
        Assert.Equal(70, plain[N - 1], 9);                           // the load's bottom is adiabatic
        var q = new double[N];
        // With no node flagged as melting, the latent version must match calctempMelt exactly.
        double[] none = SStransHC1.calctempMeltLatent(new int[N], K, Cp, Rho, K, Cp, Rho, told, 0, 1, 1, 1800, 0, N, 0, 0.9,
                                                      1, 0, 0, 0, 1, 1, 36, 100, 500, ref q);
        Assert.Equal(plain, none, new Tolerance());

        var melting = new int[N];
        melting[0] = 1;
        told[0] = 500;
        // Node 0 starts at the 500 F melt temperature, so it stays there and its absorbed heat
        // goes into q[0], which grows on every later step.
        double[] held = SStransHC1.calctempMeltLatent(melting, K, Cp, Rho, K, Cp, Rho, told, 0, 1, 1, 1800, 0, N, 0, 0.9,
                                                      1, 0, 0, 0, 1, 1, 36, 100, 500, ref q);
        Assert.Equal(500, held[0]);
        Assert.True(q[0] > 0);
        double first = q[0];
        SStransHC1.calctempMeltLatent(melting, K, Cp, Rho, K, Cp, Rho, held, 0, 1, 1, 1800, 0, N, 0, 0.9, 1, 0, 0, 0, 1, 1,
                                      36, 100, 500, ref q);
        Assert.True(q[0] > first);
    }

    [Fact] // job 11 rule: a node crossing the melt temperature is stopped there; once melted it heats on
    public void MeltingNodeBranches()
    {
        var melting = new int[N];
        melting[0] = 1;
        double[] told = Fill(70);
        var q = new double[N];
        double[] free = SStransHC1.calctempMelt(K, Cp, Rho, K, Cp, Rho, told, 0, 1, 1, 1800, 0, N, 0, 0.9, 1, 0, 0, 0, 1, 1, 36);
        double[] crossed = SStransHC1.calctempMeltLatent(melting, K, Cp, Rho, K, Cp, Rho, told, 0, 1, 1, 1800, 0, N, 0, 0.9,
                                                         1, 0, 0, 0, 1, 1, 36, 100, 75, ref q);
        Assert.Equal(75, crossed[0]);
        // The half node is 0.5 in deep: 130/1728 lb/in3 times 0.25 Btu/lb-F times 0.5 in, per
        // degree above 75 F.
        Assert.Equal((free[0] - 75) * 0.5 * 130 / 1728 * 0.25, q[0], 12);   // excess heat of the half node

        told[0] = 75;
        // A q[0] of 1e6 counts as fully melted, so the node is free to heat past 75 F.
        q[0] = 1e6;                                                   // already melted
        double[] melted = SStransHC1.calctempMeltLatent(melting, K, Cp, Rho, K, Cp, Rho, told, 0, 1, 1, 1800, 0, N, 0, 0.9,
                                                        1, 0, 0, 0, 1, 1, 36, 100, 75, ref q);
        Assert.True(melted[0] > 75);
    }

    [Fact] // job 12: stored heat and surface flux
    public void StoredHeatAndSurfaceFluxByHand()
    {
        // 9 in of wall uniformly 100 F above ambient: rho cp (9/12 ft) 100 Btu/ft2
        Assert.Equal(130 * 0.25 * 0.75 * 100, SStransHCQ.calqstore(Cp, Rho, Cp, Rho, Fill(170), 1, N, 70), 9);
        // the annulus from 6 to 15 in, per ft2 of the 6 in bore
        Assert.Equal(130 * 0.25 / 1728 * (15 * 15 - 6 * 6) * 100 * 144 / (2 * 6.0),
                     SStransHCQC.calqstore(6, Cp, Rho, Cp, Rho, Fill(170), 1, N, 70), 9);
        double h = htcoeff.Calchrad(0.9, 200, 70) + htcoeff.Calchconv(0, 0, 1, 0, 135, 70, 36);
        // The surface is at 200 F in still 70 F air, so the flux is radiation plus free convection
        // across 130 F.
        Assert.Equal(h * 130, SStransHCQ.calqflux(200, 0, 0.9, 1, 70), 9);
        Assert.Equal(h * 130, SStransHCQ.calqflux2(200, 0, 0.9, 1, 70, 0), 9);
        Assert.True(SStransHCQ.calqflux2(200, 500, 0.9, 1, 70, 1) > h * 130);  // forced flow draws more
        Assert.Equal(h * 130, SStransHCQC.calqflux(6, 200, 0, 0.9, 1, 70), 9);
        // Forced-flow flux per ft2 comes out the same at a 6 in radius as on the flat wall.
        Assert.Equal(SStransHCQ.calqflux2(200, 500, 0.9, 1, 70, 1), SStransHCQC.calqflux2(6, 200, 500, 0.9, 1, 70, 1), 9);
    }

    class Tolerance : System.Collections.Generic.IEqualityComparer<double>
    {
        /// <summary>
        /// The tolerance is absolute, 1e-9. GetHashCode is constant, so values counted as equal
        /// never get different hashes.
        /// </summary>
        public bool Equals(double x, double y) => System.Math.Abs(x - y) < 1e-9;
        public int GetHashCode(double v) => 0;
    }
}
