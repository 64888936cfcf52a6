/*
 * Computes surface heat transfer coefficients for the bin calculations: a convective coefficient
 * from interpolated gas properties and a linearized radiative coefficient. Calchconv picks
 * property tables by gtype and blends them for the mixed cases. It then forms a Reynolds or
 * Grashof number and hands off to one of three correlation helpers, chosen by fctype and the
 * Reynolds number. Calchrad does not use the property tables. The callers in SStransHC2 and
 * SStransHCQC add the two coefficients together, passing the mean of surface and air temperature
 * as atemp.
 */
using System;

namespace HeatTransCalcHC
{
    public class htcoeff
    {
        //-------------------------
        // Function to calculate convective heat transfer coefficient.  Based on methods published
        // in the 2009 ASHRAE Handbook of Fundamentals.
        public static double Calchconv(int gtype, int fctype, int wtype, double gvel, double atemp, double Tair, double len)
        {
            // Every property table is indexed against these five temperatures. Utility.interpolate
            // clamps atemp below 500 to the first entry and above 2500 to the last, so values are
            // never extrapolated.
            double[] Ttf = new double[] { 500.0, 1000.0, 1500.0, 2000.0, 2500.0 };
            double[] conair = new double[] { 0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };
            double[] viscair = new double[] { 0.0287, 0.0539, 0.0895, 0.1324, 0.164 };
            double[] pranair = new double[] { 0.68, 0.689, 0.704, 0.705, 0.705 };
            double[] conh2 = new double[] { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
            double[] visch2 = new double[] { 0.1943, 0.3675, 0.6232, 0.8576, 1.0921 };
            double[] pranh2 = new double[] { 0.672, 0.664, 0.703, 0.736, 0.766 };
            double[] conn2 = new double[] { 0.023, 0.0324, 0.0374, 0.0438, 0.0503 };
            double[] viscn2 = new double[] { 0.0243, 0.0526, 0.0878, 0.1323, 0.164 };
            double[] prann2 = new double[] { 0.684, 0.7, 0.736, 0.76, 0.784 };
            double[] conar = new double[] { 0.0157, 0.0218, 0.0258, 0.0297, 0.0346 };
            double[] viscar = new double[] { 0.0255, 0.0493, 0.083, 0.1217, 0.1508 };
            double[] pranar = new double[] { 0.662, 0.655, 0.651, 0.638, 0.628 };
            double[] conco = new double[] { 0.0237, 0.0317, 0.04, 0.05, 0.06 };
            double[] viscco = new double[] { 0.0279, 0.053, 0.0893, 0.132, 0.162 };
            double[] pranco = new double[] { 0.717, 0.734, 0.748, 0.75, 0.78 };
            double[] conco2 = new double[] { 0.0205, 0.0324, 0.042, 0.051, 0.057 };
            double[] viscco2 = new double[] { 0.0162, 0.0325, 0.05, 0.075, 0.09 };
            double[] pranco2 = new double[] { 0.734, 0.706, 0.7, 0.71, 0.71 };
            double[] conh2o = new double[] { 0.0231, 0.0393, 0.048, 0.068, 0.075 };
            double[] visch2o = new double[] { 0.0298, 0.055, 0.09, 0.14, 0.165 };
            double[] pranh2o = new double[] { 0.94, 0.93, 0.95, 0.96, 0.97 };

            // K, VISCOSITY and PR stay zero if gtype matches none of the branches below.
            double K = 0, VISCOSITY = 0, PR = 0, RE = 0, GRAV = 32.2, hconv = 0;

            // Calculate thermal conductivity, kinematic viscosity, and Prandtl number
            if (gtype == 0)
            {
                // Example: atemp 750 falls between 500 and 1000, so K = 0.0246 + (0.0329 - 0.0246)
                // * 250 / 500 = 0.02875.
                K = Utility.interpolate(Ttf, conair, 5, atemp);
                VISCOSITY = Utility.interpolate(Ttf, viscair, 5, atemp);
                PR = Utility.interpolate(Ttf, pranair, 5, atemp);
            }
            else if (gtype == 1)
            {
                K = Utility.interpolate(Ttf, conh2, 5, atemp);
                VISCOSITY = Utility.interpolate(Ttf, visch2, 5, atemp);
                PR = Utility.interpolate(Ttf, pranh2, 5, atemp);
            }
            else if (gtype == 2)
            {
                K = Utility.interpolate(Ttf, conn2, 5, atemp);
                VISCOSITY = Utility.interpolate(Ttf, viscn2, 5, atemp);
                PR = Utility.interpolate(Ttf, prann2, 5, atemp);
            }
            else if (gtype == 3)
            {
                K = Utility.interpolate(Ttf, conar, 5, atemp);
                VISCOSITY = Utility.interpolate(Ttf, viscar, 5, atemp);
                PR = Utility.interpolate(Ttf, pranar, 5, atemp);
            }
            else if (gtype == 4)
            {
                // Blended cases weight each table linearly. The weights in each of cases 4 to 7
                // sum to 1, so a blended property stays within the range of its component tables
                // at that temperature.
                K = 0.4 * Utility.interpolate(Ttf, conh2, 5, atemp)
                  + 0.4 * Utility.interpolate(Ttf, conn2, 5, atemp)
                  + 0.2 * Utility.interpolate(Ttf, conco, 5, atemp);
                VISCOSITY = 0.4 * Utility.interpolate(Ttf, visch2, 5, atemp)
                          + 0.4 * Utility.interpolate(Ttf, viscn2, 5, atemp)
                          + 0.2 * Utility.interpolate(Ttf, viscco, 5, atemp);
                PR = 0.4 * Utility.interpolate(Ttf, pranh2, 5, atemp)
                   + 0.4 * Utility.interpolate(Ttf, prann2, 5, atemp)
                   + 0.2 * Utility.interpolate(Ttf, pranco, 5, atemp);
            }
            else if (gtype == 5)
            {
                K = 0.15 * Utility.interpolate(Ttf, conh2, 5, atemp)
                  + 0.82 * Utility.interpolate(Ttf, conn2, 5, atemp)
                  + 0.03 * Utility.interpolate(Ttf, conh2o, 5, atemp);
                VISCOSITY = 0.15 * Utility.interpolate(Ttf, visch2, 5, atemp)
                          + 0.82 * Utility.interpolate(Ttf, viscn2, 5, atemp)
                          + 0.03 * Utility.interpolate(Ttf, visch2o, 5, atemp);
                PR = 0.15 * Utility.interpolate(Ttf, pranh2, 5, atemp)
                   + 0.82 * Utility.interpolate(Ttf, prann2, 5, atemp)
                   + 0.03 * Utility.interpolate(Ttf, pranh2o, 5, atemp);
            }
            else if (gtype == 6)
            {
                K = 0.04 * Utility.interpolate(Ttf, conh2, 5, atemp)
                  + 0.8 * Utility.interpolate(Ttf, conn2, 5, atemp)
                  + 0.03 * Utility.interpolate(Ttf, conco, 5, atemp)
                  + 0.13 * Utility.interpolate(Ttf, conco2, 5, atemp);
                VISCOSITY = 0.04 * Utility.interpolate(Ttf, visch2, 5, atemp)
                          + 0.8 * Utility.interpolate(Ttf, viscn2, 5, atemp)
                          + 0.03 * Utility.interpolate(Ttf, viscco, 5, atemp)
                          + 0.13 * Utility.interpolate(Ttf, viscco2, 5, atemp);
                PR = 0.04 * Utility.interpolate(Ttf, pranh2, 5, atemp)
                        + 0.8 * Utility.interpolate(Ttf, prann2, 5, atemp)
                        + 0.03 * Utility.interpolate(Ttf, pranco, 5, atemp)
                        + 0.13 * Utility.interpolate(Ttf, pranco2, 5, atemp);
            }
            else if (gtype == 7)
            {
                K = 0.75 * Utility.interpolate(Ttf, conh2, 5, atemp)
                  + 0.25 * Utility.interpolate(Ttf, conn2, 5, atemp);
                VISCOSITY = 0.75 * Utility.interpolate(Ttf, visch2, 5, atemp)
                          + 0.25 * Utility.interpolate(Ttf, viscn2, 5, atemp);
                PR = 0.75 * Utility.interpolate(Ttf, pranh2, 5, atemp)
                   + 0.25 * Utility.interpolate(Ttf, prann2, 5, atemp);
            }

            // Calculate Reynold's Number
            RE = 60.0 * gvel * len / VISCOSITY;

            // Determine heat transfer coefficient by geometry and flow type
            if (fctype == 1)
            {
                // The Reynolds number is 60 * gvel * len / VISCOSITY. For example, gvel 10, len 36
                // and the air viscosity 0.0287 give about 752,600, which takes the turbulent
                // branch; below 200000 the laminar form is used.
                if (RE < 200000)
                {
                    hconv = CALC_HTX_COEFF_L(wtype, K, len, PR, RE);
                }
                else
                {
                    hconv = CALC_HTX_COEFF_T(wtype, K, len, PR, RE);
                }
            }
            else if (fctype == 0)
            {
                // Callers pass atemp as the mean of surface and air temperature, so DTXNET = 2 *
                // atemp - Tair recovers the surface temperature, and DTXNET - Tair is the
                // surface-to-air difference. BETA is the reciprocal of atemp shifted by 460.
                double BETA = 1 / (atemp + 460);
                // GRAV is scaled here to 32.2 * 3600 = 115,920 before entering the Grashof number,
                // which also uses the cube of len over the square of VISCOSITY.
                double gv = GRAV * 3600;
                double DTXNET = 2 * atemp - Tair;
                double GR = gv * BETA * (DTXNET - Tair) * Math.Pow(len, 3) / Math.Pow(VISCOSITY, 2);
                hconv = CALC_HTX_COEFF_F(wtype, K, len, PR, GR);
            }
            // Any fctype other than 0 or 1 skips both branches and returns 0.
            return hconv;
        }

        // Function to calculate hconv for laminar flows
        public static double CALC_HTX_COEFF_L(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0.0;
            // Laminar form: hconv grows with the square root of Re and roughly the cube root of
            // Pr, scaled by conductivity over the characteristic length.
            hconv = 0.664 * (Cond / Dim) * Math.Pow(PrNum, 0.333) * Math.Pow(ReNum, 0.5);
            return hconv;
        }

        // Function to calculate hconv for turbulent flows
        public static double CALC_HTX_COEFF_T(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0.0;
            // The 9200 offset is subtracted from Re^0.8. Near the 200000 switch point Re^0.8 is
            // about 17,400, so the bracket is about 8,200.
            hconv = 0.036 * (Cond / Dim) * Math.Pow(PrNum, 0.43) * (Math.Pow(ReNum, 0.8) - 9200);
            return hconv;
        }

        // Function to calculate hconv for free convection
        public static double CALC_HTX_COEFF_F(int wtype, double Cond, double Dim, double PrNum, double GrNum)
        {
            // The Rayleigh number is Pr times Gr. The three wtype branches share the quarter-power
            // law and differ only in the leading constant; any other wtype returns 0.
            double RaNum = PrNum * GrNum;
            double hconv = 0.0;
            if (wtype == 1)
            {
                hconv = 0.59 * (Cond / Dim) * Math.Pow(RaNum, 0.25);
            }
            else if (wtype == 2)
            {
                hconv = 0.54 * (Cond / Dim) * Math.Pow(RaNum, 0.25);
            }
            else if (wtype == 3)
            {
                hconv = 0.27 * (Cond / Dim) * Math.Pow(RaNum, 0.25);
            }

            return hconv;
        }

        public static double Calchrad(double em, double gtemp, double stemp)
        {
            double[] chrad = new double[] { 1.714e-9, 5.6697e-8 };
            double[] ctemp = new double[] { 460.0, 273.0 };

            double hrad = 0.0;
            // Both temperatures are shifted by 460 onto an absolute scale before use. Only index 0
            // of chrad and ctemp is read here.
            double Temp1 = gtemp + ctemp[0];
            double Temp2 = stemp + ctemp[0];

            // em * c * (T1² + T2²) * (T1 + T2) equals em * c * (T1⁴ - T2⁴) / (T1 - T2).
            // Multiplying hrad by the temperature difference therefore gives the net radiative
            // exchange, and the form stays finite when both temperatures are equal.
            hrad = em * chrad[0] * (Math.Pow(Temp1, 2) + Math.Pow(Temp2, 2)) * (Temp1 + Temp2);
            return hrad;
        }

    }
} // end namespace
