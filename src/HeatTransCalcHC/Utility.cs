using System;

namespace HeatTransCalcHC
{
     /// <summary>
     /// Static helpers shared by the conduction and convection code; every member is static.
     /// </summary>
     class Utility
     {

        // Calculate average
         public static double Avg(double x, double y)
         {
             return (x + y) / 2.0;
         }

        // Calculate k as a function of temperature
        public static double kcalc(double T, double[] tf, double[] cf, int ndata, int calctype)
        {
            double k = 0;
            //Calculate k based on function of temperature
            if (calctype == 1)
            {
                // calctype 1 needs six coefficients cf[0..5]. calctype 2 interpolates the first
                // ndata points of tf and cf. Any other calctype returns 0.
                k = cf[0] + cf[1] * T + cf[2] * Math.Pow(T, 2) + cf[3] * Math.Pow(T, 3) +
                    cf[4] * Math.Pow(T, 4) + cf[5] * Math.Pow(T, 5);
            }
            else if (calctype == 2)
            {
                k = interpolate(tf, cf, ndata, T);
            }
            return k;
        }

        // Calculate k at each temperature point by interpolation
        public static double[] getk(double[] temppt, int ndata, int condval, double[] ktmp, double[] kcond)
        {
            double[] kin;
            kin = new double[ndata];
            for (int i = 0; i < ndata; i++)
            {
                kin[i] = interpolate(ktmp, kcond, condval, temppt[i]);
            }
            return kin;
        }

        // Function to interpolate a value between two points.
        public static double interpolate(double[] xarray, double[] yarray, int ninp, double xv)
        {
            double yv, xx, slope, xxhold;
            int ichk = 0;

            // constrain xvalue to lie between limits of arrays
            xx = xv;
            yv = 0.0;
            // xarray must hold ninp ascending values, with ninp at least 1. Inputs at or below the
            // first point return yarray[0], and inputs above the last return yarray[ninp-1], with
            // no extrapolation. A NaN xv fails every comparison and returns 0.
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
                for (int i = 1; i < ninp; i++)
                {
                    if (xx <= xarray[i])
                    {
                        // Later segments also satisfy xx <= xarray[i], so ichk keeps only the
                        // first bracketing one. For that segment xarray[i-1] < xx, so its width is
                        // never zero when the data ascend. Example: points 500 and 1000 with
                        // values 0.0246 and 0.0329 give 0.02875 at 750.
                        if (ichk == 0)
                        {

                            // perform interpolation
                            slope = (yarray[i] - yarray[i - 1]) / (xarray[i] - xarray[i - 1]);
                            xxhold = xx - xarray[i - 1];
                            yv = yarray[i - 1] + slope * xxhold;
                            ichk = 1;
                        }
                    }
                }
            }
            return yv;
        }


    // Function to multiply two matrices where one is an N x N and the other is an N x 1.  Result is an N x 1 matrix.
    public static double[,] matmult(double[,] ee, double[,] d, int nnodes)
    {
        double[,] cc;
        cc = new double[nnodes, 1];
        for (int i = 0; i < nnodes; i++)
        {
            cc[i, 0] = 0.0;
            for (int j = 0; j < nnodes; j++)
            {
                cc[i, 0] += ee[i, j] * d[j, 0];
            }
        }
        return cc;
    }

    // Function to apply the Thomas algorithm to do the matrix inversion for tridiagonal matrices
    public static double[] thomas_alg(double[] bb, double[] dd, double[] aa, double[] ff, int nnodes)
    {
        double[] yy;
        double[] tt;
        double[] ee;
        double mm;

        yy = new double[nnodes];
        ee = new double[nnodes];
        tt = new double[nnodes];

        // No pivoting. bb is the sub-diagonal (bb[0] is not read), dd the diagonal and aa the
        // super-diagonal. A zero dd[0] or a zero pivot mm gives infinities, not an exception.
        // Example: two nodes with dd 2, aa 1, bb 1 and ff 3 give 1 and 1.
        ee[0] = aa[0] / dd[0];
        tt[0] = ff[0] / dd[0];

        for (int i = 1; i < nnodes; i++)
        {
            mm = dd[i] - ee[i - 1] * bb[i];
            ee[i] = aa[i] / mm;
            tt[i] = (ff[i] - tt[i - 1] * bb[i]) / mm;
        }

        yy[nnodes - 1] = tt[nnodes - 1];
        for (int i = nnodes - 2; i >= 0; i--)
        {
            yy[i] = tt[i] - ee[i] * yy[i + 1];
        }
        return yy;
    }

    public static double qflux(double InsulTk, double InsulK)
    {
        double rex;
        double qtmp = 0;
        double hsurf = 1;

        // Layer resistance in series with a fixed surface film of 1. Example: thickness 0.5 and k
        // 0.25 give 2 + 1 = 3, so 0.333 per degree.
        rex = InsulTk / InsulK + (1 / hsurf);

        qtmp = 1.0 / rex;
        return qtmp;

    }

    public Utility()
    {
    }
 }
} // end namespace
