/*
 * Advances a one-dimensional conduction temperature profile by one step with a Crank–Nicolson-form
 * scheme, either planar (calctemp) or with radius terms (calctempC). Each solver rebuilds the
 * surface heat transfer coefficients from the current end-node temperatures. It forms the
 * right-hand side as the explicit matrix xold times the old profile via matmult, plus source terms
 * at the hot and cold ends, then solves the implicit tridiagonal system with thomas_alg. No state
 * is kept between calls, so the caller passes each returned array back in as told. Avg,
 * calckseries and interpolate are small standalone helpers.
 */
namespace HeatTransCalcHC
{
    public class SStransHC
    {
        /// <summary>
        /// Arithmetic mean; the solvers use it for the film temperature between an end node and its
        /// surroundings.
        /// </summary>
        public static double Avg(double x, double y)
        {
            return ((x + y) / 2);
        }

        /// <summary>
        /// Returns the product over the sum: 2 and 2 give 1, and for two positive inputs the result
        /// is below the smaller one. Inputs that sum to zero divide by zero and give an infinity or
        /// NaN.
        /// </summary>
        public static double calckseries(double x, double y)
        {
            return ((x * y) / (x + y));
        }

        /// <summary>
        /// Piecewise-linear lookup of xv in a table whose first ninp x values must ascend. Values
        /// at or below the first x return the first y, and values above the last x return the last
        /// y, so there is no extrapolation.
        /// </summary>
        public static double interpolate(double[] xarray, double[] yarray, int ninp, double xv)
        {
            double yv, xx, slope, dx;
            int i = 0;

            xx = xv;
            yv = 0;
            if (xx <= xarray[0])
            {
                yv = yarray[0];
            }
            else if (xx > xarray[ninp - 1])
            {
                yv = yarray[ninp - 1];
            }
            else 
            {
                // The loop always runs to the end, but the flag i lets only the first x at or
                // above xv form the bracket. Example: x {0,10,20}, y {0,100,400}, xv 15 skips j=1;
                // at j=2 slope is 30 and dx is 5, giving 250.
                for (int j = 1; j < ninp; j++)
                {
                    if (xx <= xarray[j])
                    {
                        if (i == 0)
                        {
                            slope = (yarray[j] - yarray[j - 1]) / (xarray[j] - xarray[j - 1]);
                            dx = xx - xarray[j - 1];
                            yv = yarray[j - 1] + slope * dx;
                            i = 1;
                        }
                    }
                }
            }
            
            return yv;
        }


        /// <summary>
        /// Node 0 faces the hot side at thot and node nnodes-1 the cold side at tcold. The per-node
        /// arrays need nnodes entries, and nnodes must be at least 2 because each end row reads its
        /// neighbour.
        /// </summary>
        public static double[] calctemp(double[] kl, double[] cpl, double[] rhol, double[] told, int ixpos, double dtsec,
                                        double disnode, double thot, double tcold, int nnodes, int ntoph, int nboth,
                                        double avel, double emiss, int fctype, int shtype, int gtype, int wtype)
        {

            double[] tnew;
            double hconvin, hconvout, hradin, hradout;
            double tmean, smean;

            double top0, topn;
            double charlen = 36;
            double hin;
            double kfl, kfr, kfs;

            // Coefficients are evaluated at told, so they lag one step behind the temperatures
            // being solved for.
            hradin = HeatLossCalcNu.SSHLoss.Calchrad(emiss, thot, told[0]);
            hradout = HeatLossCalcNu.SSHLoss.Calchrad(emiss, told[nnodes - 1], tcold);
            tmean = Avg(told[0], thot);
            smean = Avg(told[nnodes - 1], tcold);
            hconvin = HeatLossCalcNu.SSHLoss.Calchconv(gtype, 1, wtype, 100.00, tmean, thot, charlen);
            hconvout = HeatLossCalcNu.SSHLoss.Calchconv(0, fctype, wtype, avel, smean, tcold, charlen);
            hin = hradin + hconvin;
            // top0 and topn are one plus the surface coefficient times disnode over the end
            // conductivity. With no surface transfer they become 1 and the sources are 0, so the
            // end rows see no flux.
            top0 = 1 + hin * disnode / (1 * 1 * kl[0]);
            topn = 1 + (hradout + hconvout) * disnode / (1 * 1 * kl[nnodes - 1]);
            double[] alfa = new double[nnodes];                                 // alfa() as double, eq. to alpha in theory

            // Diffusivity uses a harmonic-mean conductivity: the ends pair with their one
            // neighbour, and interior nodes take the harmonic mean of both face values. Example:
            // kl 1 and 3 give 2*3/4 = 1.5.
            for (int k = 0; k < nnodes; k++)
            {
                if (k == 0)
                {
                    kfl = 2 * kl[k] * kl[k + 1] / (kl[k] + kl[k + 1]);
                    alfa[k] = kfl * 1 / (cpl[k] * rhol[k] * 1 * 12);
                }
                else if (k == nnodes - 1)
                {
                    kfr = 2 * kl[k] * kl[k - 1] / (kl[k] + kl[k - 1]);
                    alfa[k] = kfr * 1 / (cpl[k] * rhol[k] * 1 * 12);
                }
                else
                {
                    kfr = 2 * kl[k] * kl[k - 1] / (kl[k] + kl[k - 1]);
                    kfl = 2 * kl[k] * kl[k + 1] / (kl[k] + kl[k + 1]);
                    kfs = 2 * kfr * kfl / (kfr + kfl);
                    alfa[k] = kfs * 1 / (cpl[k] * rhol[k] * 1 * 12);
                }
            }

            double[] fo = new double[nnodes];

            for (int k = 0; k < nnodes; k++)
            {
                // fo is the per-node Fourier number for this step; every matrix coefficient below
                // is built from it.
                fo[k] = (alfa[k] * dtsec * 144) / (System.Math.Pow(disnode, 2) * 3600);
            }

            // Boundary source terms

            double srcin = 4 * fo[0] * (hin) * disnode * thot / (1 * 1 * kl[0]);
            // These end sources are the only place the matrix system sees thot and tcold.
            double srcout = 4 * fo[nnodes - 1] * (hradout + hconvout) * disnode * tcold / (1 * 1 * kl[nnodes - 1]);

            double[,] xold = new double[nnodes, nnodes];
            double[,] x = new double[nnodes, 1];
            double[,] xn = new double[nnodes, 1];

            double[] aa = new double[nnodes];
            double[] bb = new double[nnodes];
            double[] cc = new double[nnodes];
            double[] dd1 = new double[nnodes];

           
            // Initialize arrays
            for (int i = 0; i < nnodes; i++)
            {
                for (int j1 = 0; j1 < nnodes; j1++)
                {
                    xold[i, j1] = 0.0;
                }
            }
            
            // The end rows double their neighbour coefficient (set below) so a mirrored ghost node
            // stands in for the missing outside neighbour, and top0/topn add the surface loss to
            // the diagonal.
            aa[0] = 2 + 2 * (fo[0]) * (top0); 
            xold[0, 0] = (2 - 2 * fo[0] * top0);
            aa[nnodes - 1] = 2 + 2 * (fo[nnodes - 1]) * (topn);
            xold[nnodes - 1, nnodes - 1] = (2 - 2 * fo[nnodes - 1] * topn);

            // Interior rows: the implicit side has -fo, 2(1+fo), -fo and the explicit side fo,
            // 2(1-fo), fo, so each row averages the old and new second differences.
            for (int jj = 1; jj < nnodes - 1; jj++)
            {
                bb[jj] = -1 * fo[jj];
                cc[jj] = -1 * fo[jj];
                aa[jj] = 2 * (1 + fo[jj]);
                xold[jj, jj] = 2 * (1 - fo[jj]);
                xold[jj, jj + 1] =  fo[jj];
                xold[jj, jj - 1] =  fo[jj];
            }

            // bb holds the coefficient of the next node and cc that of the previous node;
            // thomas_alg takes them as (cc, aa, bb), where cc[0] and bb[nnodes-1] have no effect.
            bb[0] = -2 * fo[0];
            cc[nnodes - 1] = -2 * fo[nnodes - 1];

            xold[0, 1] = 2 * fo[0];
            xold[nnodes - 1, nnodes - 2] = 2 * fo[nnodes - 1]; 
            
            // Populate 
            for (int i = 0; i < nnodes; i++)
            {
                x[i, 0] = told[i];
            }
             
            
          
            // The explicit half of the step: xold applied to the old profile.
            xn = matmult(xold, x, nnodes);

            dd1[0] = xn[0, 0] + srcin;
            dd1[nnodes - 1] = (xn[nnodes - 1, 0]) + srcout;

            for (int i = 1; i < nnodes - 1; i++)
            {
                dd1[i] = xn[i, 0];
            }

            tnew = thomas_alg(cc, aa, bb, dd1, nnodes);
            return tnew;

     }


        /// <summary>
        /// Radial form of calctemp: node k sits at radius rad + k*disnode, so rad must be non-zero
        /// for beta[0] to be finite. Unlike calctemp, each node's diffusivity uses its own kl
        /// without neighbour averaging.
        /// </summary>
        public static double[] calctempC(double rad, double[] kl, double[] cpl, double[] rhol, double[] told, int ixpos, double dtsec,
                                        double disnode, double thot, double tcold, int nnodes, int ntoph, int nboth,
                                        double avel, double emiss, int fctype, int shtype, int gtype, int wtype)
        {

            double[] tnew;
            double hconvin, hconvout, hradin, hradout;
            double tmean, smean;

            double top0, topn;
            double charlen = 36;
            double hin, hout;

            hradin = HeatLossCalcNu.SSHLoss.Calchrad(emiss, thot, told[0]);
            hradout = HeatLossCalcNu.SSHLoss.Calchrad(emiss, told[nnodes - 1], tcold);
            tmean = Avg(told[0], thot);
            smean = Avg(told[nnodes - 1], tcold);
            hconvin = HeatLossCalcNu.SSHLoss.Calchconv(gtype, 1, wtype, 100.00, tmean, thot, charlen);
            hconvout = HeatLossCalcNu.SSHLoss.Calchconv(0, fctype, wtype, avel, smean, tcold, charlen);
            hin = hradin + hconvin;
            hout = hradout + hconvout;

            double[] alfa = new double[nnodes];                                 // alfa() as double, eq. to alpha in theory
            for (int k = 0; k < nnodes; k++)
            {
                alfa[k] = kl[k] * 1 / (cpl[k] * rhol[k] * 1 * 12);
            }

            double[] fo = new double[nnodes];
            double[] beta = new double[nnodes];
            double[] radius = new double[nnodes];
            for (int k = 0; k < nnodes; k++)
            {
                radius[k] = rad + (disnode * k);
                fo[k] = (alfa[k] * dtsec * 144) / (System.Math.Pow(disnode, 2) * 3600);
                // beta equals fo*disnode/(2*radius[k]) and shrinks as radius grows. Example:
                // disnode 1 and radius 2 give beta = fo/4.
                beta[k] = (alfa[k] * dtsec * 144) / (2 * disnode * radius[k] * 3600);
            }

            // The end diagonal factors and sources scale the surface coefficient by (fo-beta)
            // rather than fo alone.
            top0 = 1 + hin * disnode * (fo[0] - beta[0]) / (fo[0] * 1 * 1 * kl[0]);
            topn = 1 + hout * disnode * (fo[nnodes - 1] - beta[nnodes - 1]) / (fo[nnodes - 1] * 1 * 1 * kl[nnodes - 1]);

            // Boundary source terms

            double srcin = 4 * (fo[0] - beta[0]) * hin * disnode * thot / (1 * 1 * kl[0]);
            double srcout = 4 * (fo[nnodes - 1] - beta[nnodes - 1]) * hout * disnode * tcold / (1 * 1 * kl[nnodes - 1]);

            double[,] xold = new double[nnodes, nnodes];
            double[,] x = new double[nnodes, 1];
            double[,] xn = new double[nnodes, 1];

            double[] aa = new double[nnodes];
            double[] bb = new double[nnodes];
            double[] cc = new double[nnodes];
            double[] dd1 = new double[nnodes];

            // Initialize arrays
            for (int i = 0; i < nnodes; i++)
            {
                for (int j1 = 0; j1 < nnodes; j1++)
                {
                    xold[i, j1] = 0.0;
                }
            }

            aa[0] = 2 + 2 * (fo[0]) * (top0);
            xold[0, 0] = (2 - 2 * fo[0] * top0);
            aa[nnodes - 1] = 2 + 2 * (fo[nnodes - 1]) * (topn);
            xold[nnodes - 1, nnodes - 1] = (2 - 2 * fo[nnodes - 1] * topn);

            // Interior rows weight the previous node by fo+beta and the next node by fo-beta on
            // both sides; the end rows below keep the plain doubled 2*fo.
            for (int jj = 1; jj < nnodes - 1; jj++)
            {
                bb[jj] = -1 * (fo[jj] - beta[jj]);
                cc[jj] = -1 * (fo[jj] + beta[jj]);
                aa[jj] = 2 * (1 +  fo[jj]);
                xold[jj, jj] = 2 * (1 -  fo[jj]);
                xold[jj, jj + 1] = (fo[jj] - beta[jj]);
                xold[jj, jj - 1] = (fo[jj] + beta[jj]);
            }

            bb[0] = -2 * (fo[0] );
            cc[nnodes - 1] = -2 * (fo[nnodes - 1] );

            xold[0, 1] = 2 * (fo[0]);
            xold[nnodes - 1, nnodes - 2] = 2 * (fo[nnodes - 1]);

            // Populate 
            for (int i = 0; i < nnodes; i++)
            {
                x[i, 0] = told[i];
            }



            
            xn = matmult(xold, x, nnodes);

            dd1[0] = xn[0, 0] + srcin;
            dd1[nnodes - 1] = (xn[nnodes - 1, 0]) + srcout;

            for (int i = 1; i < nnodes - 1; i++)
            {
                dd1[i] = xn[i, 0];
            }

            tnew = thomas_alg(cc, aa, bb, dd1, nnodes);
            return tnew;

        }


        /// <summary>
        /// Dense product of an nnodes-square matrix and an nnodes-by-1 column. It visits every
        /// entry, including the zeros off the three diagonals.
        /// </summary>
        public static double[,] matmult(double[,] ee, double[,] d, int nnodes)
        {
            double[,] result = new double[nnodes, 1];
            for (int i = 0; i < nnodes; i++)
            {
                // Perform the multiplication and store the result.
                result[i, 0] = 0.0;
                for (int k = 0; k < nnodes; k++)
                {
                    result[i, 0] = result[i, 0] + ee[i, k] * d[k, 0];
                }
            }
            return result;
        }

        /// <summary>
        /// Tridiagonal solver: bb is the coefficient of the previous unknown, dd the diagonal, aa
        /// the coefficient of the next unknown, and ff the right-hand side. A zero dd[0] or temps
        /// divides by zero; diagonally dominant rows keep the pivots away from zero.
        /// </summary>
        public static double[] thomas_alg(double[] bb, double[] dd, double[] aa, double[] ff, int nnodes)
        {
            double[] tnew = new double[nnodes];                           
            double[] xx = new double[nnodes];                            
            double[] ww = new double[nnodes];                     
           

            xx[0] = aa[0] / dd[0];
            ww[0] = ff[0] / dd[0];


            // Forward sweep: row k is reduced using xx and ww from row k-1, so the order cannot
            // change.
            for (int k = 1; k < nnodes; k++)
            {
                double temps = dd[k] - (xx[k - 1] * bb[k]);
                xx[k] = (aa[k] / temps);
                ww[k] = (ff[k] - (ww[k - 1] * bb[k])) / temps;

            }

            tnew[nnodes - 1] = ww[nnodes - 1];
            // Back substitution from the last node. Example: dd {2,2}, aa {-1,0}, bb {0,-1}, ff
            // {1,1} give xx0 -0.5, ww0 0.5, temps 1.5, ww1 1, then tnew {1,1}.
            for (int k = nnodes - 2; k >= 0; k--)
            {
                tnew[k] = ww[k] - (xx[k] * tnew[k + 1]);
            }

            return tnew;

        }
    }
}
