using HeatTransCalcHC;
using Xunit;

public class HeatTransCalcTests
{
    // A 9 in refractory wall in 10 nodes 1 in apart: k in Btu-in/hr-ft2-F, cp in Btu/lb-F, rho in lb/ft3.
    const int N = 10;
    static double[] Fill(double v) { var a = new double[N]; for (int i = 0; i < N; i++) a[i] = v; return a; }

    [Fact] // job 9: Crank-Nicolson step, boundary coefficients from HeatLossCalcNu.SSHLoss
    public void CrankNicolsonStepHeatsTheHotFaceFirst()
    {
        double[] t = SStransHC.calctemp(Fill(1.2), Fill(0.25), Fill(130), Fill(70), 0, 60, 1, 1800, 70,
                                        N, 0, 0, 0, 0.9, 0, 0, 0, 1);
        Assert.True(t[0] > 70);
        for (int i = 1; i < N; i++) Assert.True(t[i] <= t[i - 1]);
    }
}
