namespace HeatTransCalcHC
{
    public class SStransHC
    {
        public static double Avg(double x, double y)
        {
            return ((x + y) / 2);
        }

        public static double calckseries(double x, double y)
        {
            return ((x * y) / (x + y));
        }

        public static double interpolate(double[] xarray, double[] yarray, int ninp, double xv)
        {
            double slope, result, delt, dx;
            int i = 0;

            result = xv;
            slope = 0;
            if (result <= xarray[0])
            {
                slope = yarray[0];
            }
            else if (result > xarray[ninp - 1])
            {
                slope = yarray[ninp - 1];
            }
            else 
            {
                for (int j = 1; j < ninp; j++)
                {
                    if (result <= xarray[j])
                    {
                        if (i == 0)
                        {
                            delt = (yarray[j] - yarray[j - 1]) / (xarray[j] - xarray[j - 1]);
                            dx = result - xarray[j - 1];
                            slope = yarray[j - 1] + delt * dx;
                            i = 1;
                        }
                    }
                }
            }
            
            return slope;
        }


        public static double[] calctemp(double[] kl, double[] cpl, double[] rhol, double[] told, int ixpos, double dtsec,
                                        double disnode, double thot, double tcold, int nnodes, int ntoph, int nboth,
                                        double avel, double emiss, int fctype, int shtype, int gtype, int wtype)
        {

            double[] tnew;
            double thick, conv, rad, convb;
            double tmean, smean;

            double top0, topn;
            double asmd = 36;
            double tempval;
            double kfl, kfr, kfs;

            rad = HeatLossCalcNu.SSHLoss.Calchrad(emiss, thot, told[0]);
            convb = HeatLossCalcNu.SSHLoss.Calchrad(emiss, told[nnodes - 1], tcold);
            tmean = Avg(told[0], thot);
            smean = Avg(told[nnodes - 1], tcold);
            thick = HeatLossCalcNu.SSHLoss.Calchconv(gtype, 1, wtype, 100.00, tmean, thot, asmd);
            conv = HeatLossCalcNu.SSHLoss.Calchconv(0, fctype, wtype, avel, smean, tcold, asmd);
            tempval = rad + thick; ;
            top0 = 1 + tempval * disnode / (1 * 1 * kl[0]);
            topn = 1 + (convb + conv) * disnode / (1 * 1 * kl[nnodes - 1]);
            double[] alfa = new double[nnodes];                                 // alfa() as double, eq. to alpha in theory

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

            double[] delx = new double[nnodes];

            for (int k = 0; k < nnodes; k++)
            {
                delx[k] = (alfa[k] * dtsec * 144) / (System.Math.Pow(disnode, 2) * 3600);
            }

            // Boundary source terms

            double dummy = 4 * delx[0] * (tempval) * disnode * thot / (1 * 1 * kl[0]);
            double odummy = 4 * delx[nnodes - 1] * (convb + conv) * disnode * tcold / (1 * 1 * kl[nnodes - 1]);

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
            
            aa[0] = 2 + 2 * (delx[0]) * (top0); 
            xold[0, 0] = (2 - 2 * delx[0] * top0);
            aa[nnodes - 1] = 2 + 2 * (delx[nnodes - 1]) * (topn);
            xold[nnodes - 1, nnodes - 1] = (2 - 2 * delx[nnodes - 1] * topn);

            for (int jj = 1; jj < nnodes - 1; jj++)
            {
                bb[jj] = -1 * delx[jj];
                cc[jj] = -1 * delx[jj];
                aa[jj] = 2 * (1 + delx[jj]);
                xold[jj, jj] = 2 * (1 - delx[jj]);
                xold[jj, jj + 1] =  delx[jj];
                xold[jj, jj - 1] =  delx[jj];
            }

            bb[0] = -2 * delx[0];
            cc[nnodes - 1] = -2 * delx[nnodes - 1];

            xold[0, 1] = 2 * delx[0];
            xold[nnodes - 1, nnodes - 2] = 2 * delx[nnodes - 1]; 
            
            // Populate 
            for (int i = 0; i < nnodes; i++)
            {
                x[i, 0] = told[i];
            }
             
            
          
            xn = matmult(xold, x, nnodes);

            dd1[0] = xn[0, 0] + dummy;
            dd1[nnodes - 1] = (xn[nnodes - 1, 0]) + odummy;

            for (int i = 1; i < nnodes - 1; i++)
            {
                dd1[i] = xn[i, 0];
            }

            tnew = new double[nnodes];
            tnew = thomas_alg(cc, aa, bb, dd1, nnodes);
            return tnew;

     }


        public static double[] calctempC(double rad, double[] kl, double[] cpl, double[] rhol, double[] told, int ixpos, double dtsec,
                                        double disnode, double thot, double tcold, int nnodes, int ntoph, int nboth,
                                        double avel, double emiss, int fctype, int shtype, int gtype, int wtype)
        {

            double[] tnew;
            double thick, conv, hrad, convb;
            double tmean, smean;

            double top0, topn;
            double asmd = 36;
            double tempval, tempvalb;

            hrad = HeatLossCalcNu.SSHLoss.Calchrad(emiss, thot, told[0]);
            convb = HeatLossCalcNu.SSHLoss.Calchrad(emiss, told[nnodes - 1], tcold);
            tmean = Avg(told[0], thot);
            smean = Avg(told[nnodes - 1], tcold);
            thick = HeatLossCalcNu.SSHLoss.Calchconv(gtype, 1, wtype, 100.00, tmean, thot, asmd);
            conv = HeatLossCalcNu.SSHLoss.Calchconv(0, fctype, wtype, avel, smean, tcold, asmd);
            tempval = hrad + thick; ;
            tempvalb = convb + conv;

            double[] alfa = new double[nnodes];                                 // alfa() as double, eq. to alpha in theory
            for (int k = 0; k < nnodes; k++)
            {
                alfa[k] = kl[k] * 1 / (cpl[k] * rhol[k] * 1 * 12);
            }

            double[] delx = new double[nnodes];
            double[] beta = new double[nnodes];
            double[] deltaxy = new double[nnodes];
            for (int k = 0; k < nnodes; k++)
            {
                deltaxy[k] = rad + (disnode * k);
                delx[k] = (alfa[k] * dtsec * 144) / (System.Math.Pow(disnode, 2) * 3600);
                beta[k] = (alfa[k] * dtsec * 144) / (2 * disnode * deltaxy[k] * 3600);
            }

            top0 = 1 + tempval * disnode * (delx[0] - beta[0]) / (delx[0] * 1 * 1 * kl[0]);
            topn = 1 + tempvalb * disnode * (delx[nnodes - 1] - beta[nnodes - 1]) / (delx[nnodes - 1] * 1 * 1 * kl[nnodes - 1]);

            // Boundary source terms

            double dummy = 4 * (delx[0] - beta[0]) * tempval * disnode * thot / (1 * 1 * kl[0]);
            double odummy = 4 * (delx[nnodes - 1] - beta[nnodes - 1]) * tempvalb * disnode * tcold / (1 * 1 * kl[nnodes - 1]);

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

            aa[0] = 2 + 2 * (delx[0]) * (top0);
            xold[0, 0] = (2 - 2 * delx[0] * top0);
            aa[nnodes - 1] = 2 + 2 * (delx[nnodes - 1]) * (topn);
            xold[nnodes - 1, nnodes - 1] = (2 - 2 * delx[nnodes - 1] * topn);

            for (int jj = 1; jj < nnodes - 1; jj++)
            {
                bb[jj] = -1 * (delx[jj] - beta[jj]);
                cc[jj] = -1 * (delx[jj] + beta[jj]);
                aa[jj] = 2 * (1 +  delx[jj]);
                xold[jj, jj] = 2 * (1 -  delx[jj]);
                xold[jj, jj + 1] = (delx[jj] - beta[jj]);
                xold[jj, jj - 1] = (delx[jj] + beta[jj]);
            }

            bb[0] = -2 * (delx[0] );
            cc[nnodes - 1] = -2 * (delx[nnodes - 1] );

            xold[0, 1] = 2 * (delx[0]);
            xold[nnodes - 1, nnodes - 2] = 2 * (delx[nnodes - 1]);

            // Populate 
            for (int i = 0; i < nnodes; i++)
            {
                x[i, 0] = told[i];
            }



            
            xn = matmult(xold, x, nnodes);

            dd1[0] = xn[0, 0] + dummy;
            dd1[nnodes - 1] = (xn[nnodes - 1, 0]) + odummy;

            for (int i = 1; i < nnodes - 1; i++)
            {
                dd1[i] = xn[i, 0];
            }

            tnew = new double[nnodes];
            tnew = thomas_alg(cc, aa, bb, dd1, nnodes);
            return tnew;

        }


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

        public static double[] thomas_alg(double[] bb, double[] dd, double[] aa, double[] ff, int nnodes)
        {
            double[] tnew = new double[nnodes];                           
            double[] xx = new double[nnodes];                            
            double[] ww = new double[nnodes];                     
           

            xx[0] = aa[0] / dd[0];
            ww[0] = ff[0] / dd[0];


            for (int k = 1; k < nnodes; k++)
            {
                double temps = dd[k] - (xx[k - 1] * bb[k]);
                xx[k] = (aa[k] / temps);
                ww[k] = (ff[k] - (ww[k - 1] * bb[k])) / temps;

            }

            tnew[nnodes - 1] = ww[nnodes - 1];
            for (int k = nnodes - 2; k >= 0; k--)
            {
                tnew[k] = ww[k] - (xx[k] * tnew[k + 1]);
            }

            return tnew;

        }
    }
}
