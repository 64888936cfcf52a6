/*
 * Static routines estimate steady heat loss through layered insulation on a flat wall or a
 * cylinder, along with the temperature at each sub-layer boundary. HeatLossT drives the
 * calculation. It treats the hot-side film, every sub-layer and the cold-side film as resistances
 * in series. Each pass recomputes the film coefficients with Calchrad and Calchconv, and
 * recomputes each sub-layer's conductivity with kcalc at that sub-layer's mean temperature. Below
 * these, kcalc, CondLayerSingle, Calchconv and getk all rely on interpolate to read values from
 * small fixed tables. No state is shared between calls; every table is rebuilt locally on each
 * call.
 */
using System;

namespace HeatLossCalcNu
{
	public class SSHLoss
	{
        public static double Avg(double x, double y)
        {
            return (x + y) / 2;
        }

        /// <summary>
        /// Returns the gas-adjusted conductivity of one layer at temperature T. calctype picks the
        /// base source: 1 uses cf[0..5] as polynomial coefficients, 2 reads cf as six k values at
        /// ktemp1 points, and 3 reads cf as eight k values at ktemp2 points. Any other calctype
        /// leaves kmat at 0 before the gas adjustment. cf therefore needs at least 6 entries for
        /// types 1 and 2, and 8 for type 3.
        /// </summary>
        public static double kcalc(double T, double[] cf, int gtype, int calctype,double hpercent)
        {
            double[] ktemp1 = { 100, 500, 1000, 1500, 2000, 2500 };
            // The spacing is 200 up to 1400 and then jumps to 1800, so the last interpolation
            // segment is twice as wide as the others.
            double[] ktemp2 = { 200, 400, 600, 800, 1000, 1200, 1400,1800 };
            double kmat = 0;

            int nktemp1 = 6;
            int nktemp2 = 8;

            //polynomial fit
            if (calctype == 1)
            {
                kmat = cf[0] + cf[1] * T + cf[2] * Math.Pow(T, 2) + cf[3] * Math.Pow(T, 3) + cf[4] * Math.Pow(T, 4) + cf[5] * Math.Pow(T, 5);
            }
            else if (calctype == 2) { kmat  = interpolate(ktemp1, cf, nktemp1,T); }
            else if (calctype == 3) { kmat = interpolate(ktemp2, cf, nktemp2, T); }

            // The table or polynomial value is treated as the conductivity with the default gas,
            // and CondLayerSingle swaps in the gas selected by gtype.
            return CondLayerSingle(T,kmat,gtype,hpercent);
        }

        //convert heat loss to line conductance or to flux
        public static double ConvH(double hl, double srad, int utype, int shtype)
        {
            // With shtype 1, 12*hl is divided by the circumference 2*pi*srad: for hl 100 and srad
            // 6 this gives 1200/(12*pi), about 31.83. Any other shtype returns hl unchanged, and
            // utype does not affect the result.
            double aq;
            //ut LINE SHTYPE=1
            //ut FLUX SHTYPE=0
            if (shtype == 1) { aq = 12 * hl / (2 * Math.PI * srad); }
            else { aq = hl; }

            return aq;
        }

        /// <summary>
        /// Result is cp*delx*(T-70)*rho/12. It is negative whenever T is below 70 and zero at
        /// exactly 70. For example, cp 0.2, rho 10, T 570 and delx 6 give 0.2*6*500*10/12 = 500.
        /// </summary>
        public static double HeatStore(double cp, double rho, double T, double delx)
        {
            //assume ambient temp of 70
            double Ti = 70;
            //subtract 70 from final temperature for storage heat loss
            return cp * delx * (T - Ti) * rho / 12;
        }

        /// <summary>
        /// The annulus area pi*(r1^2 - r2^2) is divided by 144, so the sign also depends on r1
        /// being the larger radius. With r2 larger, the result flips sign even when T is above 70.
        /// </summary>
        public static double HeatStoreR(double cp, double rho, double T, double r2, double r1)
        {
            //assume ambient temp of 70
            double Ti = 70;
            //subtract 70 from final temperature for storage heat loss
            return cp * Math.PI * (Math.Pow(r1, 2) - Math.Pow(r2, 2)) * (T - Ti) * rho / 144;
        }

        //linear interpolation to calculate new y value for given x value
        public static double interpolate(double[] xarray, double[] yarray, int ninp, double xv)
        {
            // xarray must be in ascending order and both arrays must hold at least ninp entries,
            // with ninp of at least 2 when extrapolating above the table.
            double slope;
            double x, y;
            double dx;
            int numout;

            // extrap is fixed at true, so values above the table always extrapolate along the last
            // segment rather than clamping.
            bool extrap = true;

            numout = 0;

            //initialize
            x = xv;
            y = 0;
            //if x is less than lowest x value use lowest y value
            if (x <= xarray[0])
            {
                // Below or at the first point the value is clamped: with the 500..2500 air table,
                // any x of 500 or less returns 0.0246.
                y = yarray[0];
            }
            //if x is greater than greatest x value then extrapolate using last two points in table
            else if (x > xarray[ninp - 1])
            {
                if (!extrap)
                {
                    y = yarray[ninp - 1];
                }
                else
                {
                    // Extrapolation continues the last segment. For the air table at x=3000, the
                    // slope is (0.0578-0.0519)/500 = 0.0000118, so y = 0.0578 + 0.0000118*500 =
                    // 0.0637.
                    slope = (yarray[ninp - 1] - yarray[ninp - 2]) / (xarray[ninp - 1] - xarray[ninp - 2]);
                    dx = x - xarray[ninp - 1];
                    y = yarray[ninp - 1] + slope * dx;
                    numout = 1;
                }
            }
            //else use linear interpolation
            else
            {
                for (int i = 1; i < ninp; i++)
                {
                    // numout stops later indices from overwriting the result, so only the first
                    // bracket with x <= xarray[i] is used. For x=750 in the air table, i=1 gives
                    // 0.0246 + (0.0083/500)*250 = 0.02875.
                    if (x <= xarray[i] && numout == 0)
                    {
                        slope = (yarray[i] - yarray[i - 1]) / (xarray[i] - xarray[i - 1]);
                        dx = x - xarray[i - 1];
                        y = yarray[i - 1] + slope * dx;
                        numout = 1;
                    }
                }
            }

            return y;
        }

        //radiative heat transfer coefficient
        public static double Calchrad(double em, double gtemp, double stemp)
        {

            double[] chrad = new double[2];
            double[] ctemp = new double[2];
            double tgrel, tsrel;

            // Only ctemp[0] and chrad[0] feed the result, so both temperatures are offset by 460
            // before use.
            ctemp[0] = 460;
            ctemp[1] = 273;

            chrad[0] = 0.1714e-8;
            chrad[1] = 5.6697e-8;
            tgrel = gtemp + ctemp[0];
            tsrel = stemp + ctemp[0];

            // em*c*(Tg^2+Ts^2)*(Tg+Ts) equals em*c*(Tg^4-Ts^4)/(Tg-Ts) by algebra. This makes
            // radiation a coefficient that multiplies a temperature difference, so it can be added
            // to the convection coefficient in a series resistance. The result is positive even
            // when both temperatures are equal.
            return em * chrad[0] * (Math.Pow(tgrel, 2) + Math.Pow(tsrel, 2)) * (tgrel + tsrel);
        }

        public static double Calchconv(int gtype, int fctype, int wtype, double gvel, double atemp, double Tair, double len)
        {
            double[] ktemp1 = { 500, 1000, 1500, 2000, 2500 };
            double[] conair = { 0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };
            double[] viscair = { 0.0287, 0.0539, 0.0895, 0.1324, 0.164 };

            double[] pranair = { 0.68, 0.689, 0.704, 0.705, 0.705 };

            double[] conh2 = { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
            double[] visch2 = { 0.1943, 0.3675, 0.6232, 0.8576, 1.0921 };

            double[] pranh2 = { 0.672, 0.664, 0.703, 0.736, 0.766 };

            double hcn, recn, visc, prn, grn, gv, hc;

            hcn = 0; recn = 0; visc = 0; prn = 0; grn = 0; gv = 32.2; hc = 0;

            // gtype 0 selects the air property tables, and any other value selects the conh2
            // tables. atemp is the film temperature that the property lookups use.
            if (gtype == 0)
            {
                hcn = interpolate(ktemp1, conair, 5, atemp);
                prn = interpolate(ktemp1, pranair, 5, atemp);
                visc = interpolate(ktemp1, viscair, 5, atemp);
            }
            else
            {
                hcn = interpolate(ktemp1, conh2, 5, atemp);
                visc = interpolate(ktemp1, visch2, 5, atemp);
                prn = interpolate(ktemp1, pranh2, 5, atemp);
            }


            // len arrives in inches and is divided by 12. With the charlen of 36 used by
            // HeatLossT, the length used is 3.
            recn = 60 * gvel * (len / 12) / visc;


            if (fctype == 1)
            {
                // For forced flow (fctype 1), a Reynolds number below 200000 uses the laminar
                // correlation and 200000 or above uses the turbulent one. An fctype other than 0
                // or 1 returns 0.
                if (recn < 200000)
                {
                    hc = CALC_HTX_COEFF_L(wtype, hcn, len / 12, prn, recn);
                }
                else
                {
                    hc = CALC_HTX_COEFF_T(wtype, hcn, len / 12, prn, recn);
                }
            }
            else if (fctype == 0)
            {
                double beta = 1 / (atemp + 460);
                // gv is replaced by 32.2*3600 only on the free-convection path, and the Grashof
                // number is built from it.
                gv = 32.2 * 3600;
                //vertical tube temp difference = 2*ptemp-Tair
                double deltes = 2 * atemp - Tair;
                //Grashof number
                grn = gv * beta * (deltes - Tair) * Math.Pow(len / 12, 3) / Math.Pow(visc, 2);
                // A Grashof number at or below zero makes prgr non-positive in CALC_HTX_COEFF_F.
                // Math.Pow(prgr, 0.25) then gives NaN for negative products.
                hc = CALC_HTX_COEFF_F(wtype, hcn, len / 12, prn, grn);
            }
            return hc;

        }

        //calc heat transfer coeff
        public static double CALC_HTX_COEFF_L(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double der = 0;

            // Laminar form: 0.664*(k/L)*Pr^0.333*Re^0.5. For example, k 0.3, L 3, Pr 0.7 and Re
            // 10000 give about 0.664*0.1*0.888*100, or about 5.9.
            der = 0.664 * (Cond / Dim) * Math.Pow(PrNum, 0.333) * Math.Pow(ReNum, 0.5);

            return der;
        } // CALC_HTX_COEFF_L
        public static double CALC_HTX_COEFF_T(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double der;
            // Re^0.8 is reduced by 9200, so Reynolds numbers where Re^0.8 is below 9200 produce a
            // negative coefficient.
            der = 0.036 * (Cond / Dim) * Math.Pow(PrNum, 0.43) * (Math.Pow(ReNum, 0.8) - 9200);

            return der;
        } // CALC_HTX_COEFF_T

        public static double CALC_HTX_COEFF_F(int wtype, double Cond, double Dim, double PrNum, double GrNum)
        {
                double der;
            double prgr = PrNum * GrNum;
            der = 0;


            // The coefficient is chosen by wtype: 0.59 for types 0 and 3, 0.54 for types 1 and 4,
            // and 0.27 for type 2. Any other wtype leaves der at 0.
            if (wtype == 0 || wtype == 3)
            {
                /// vertical tube or plate
                der = 0.59 * (Cond / Dim) * Math.Pow(prgr, 0.25);
            }
            else
            {
                if (wtype == 1 || wtype == 4)
                {
                    /// horizontal tube
                    der = 0.54 * (Cond / Dim) * Math.Pow(prgr, 0.25);
                }
                else
                {
                    if (wtype == 2)
                    {
                        /// horizontal plate
                        der = 0.27 * (Cond / Dim) * Math.Pow(prgr, 0.25);
                    }
                }
            }


            return der;
        } // CALC_HTX_COEFF_F

        //Cmatl - overall thermal conductivity of insulation layer
        //iGasType - Type of gas in cavity (0 = 100% air)
        public static double CondLayerSingle(double tRef, double Cmatl, int iGasType, double hpercent)
        {
            // cGap is fixed at 0.8, so 0.8^0.33 is about 0.929. The two formulas below collapse to
            // Cmatl + 0.929*(cgas - chgas): the air contribution is swapped for the chosen gas.
            double chgas;
            double cgas = 0;
            double ctl;

            double[] ktemp1 = { 500, 1000, 1500, 2000, 2500 };

            double[] conair = { 0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };

            double[] conh2 = { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
            double[] conn2 = { 0.023, 0.0324, 0.0374, 0.0438, 0.0503 };
            double[] conar = { 0.0157, 0.0218, 0.0258, 0.0297, 0.0346 };
            double[] conco = { 0.0237, 0.0317, 0.04, 0.05, 0.06 };

            double[] conco2 = { 0.0205, 0.0324, 0.042, 0.051, 0.057 };

            double[] conh2o = { 0.0231, 0.0393, 0.048, 0.068, 0.075 };


            // chgas is always the air value at tRef, scaled by 12, whatever the gas type. For gas
            // type 0, cgas equals chgas, so the result is exactly Cmatl. At tRef 750 both are
            // 12*0.02875 = 0.345.
            chgas = 12 * interpolate(ktemp1, conair, 5, tRef);
            // Gas types not listed here (below 0 or above 11) leave cgas at 0. The result is then
            // Cmatl - 0.929*chgas.
            if (iGasType == 0)
            {
                //100% Air
                cgas = 12 * interpolate(ktemp1, conair, 5, tRef);
            }
            else if (iGasType == 4)
            {
                //Carbon Monoxide
                cgas = 12 * interpolate(ktemp1, conh2, 5, tRef);
            }
            else if (iGasType == 5)
            {
                //Nitrogen
                cgas = 12 * interpolate(ktemp1, conn2, 5, tRef);
            }
            else if (iGasType == 6)
            {
                //Hydrogen
                cgas = 12 * interpolate(ktemp1, conar, 5, tRef);
            }
            else if (iGasType == 7)
            {
                //Methane and Nitrogen
                cgas = 12 * (0.4f * interpolate(ktemp1, conh2, 5, tRef) + 0.4f * interpolate(ktemp1, conn2, 5, tRef) + 0.2f * interpolate(ktemp1, conco, 5, tRef));
            }
            else if (iGasType == 8)
            {
                //Hydrogen and Nitrogen
                cgas = 12 * (0.15f * interpolate(ktemp1, conh2, 5, tRef) + 0.82f * interpolate(ktemp1, conn2, 5, tRef) + 0.03f * interpolate(ktemp1, conh2o, 5, tRef));
            }
            else if (iGasType == 9)
            {
                //Hydrogen, Nitrogen and Methane
                cgas = 12 * (0.04f * interpolate(ktemp1, conh2, 5, tRef) + 0.8f * interpolate(ktemp1, conn2, 5, tRef) + 0.03f * interpolate(ktemp1, conco, 5, tRef) + 0.13f * interpolate(ktemp1, conco2, 5, tRef));
            }
            else if (iGasType == 10)
            {
                //Air and Nitrogen (95% nitrogen
                cgas = 12 * (0.05f * interpolate(ktemp1, conh2, 5, tRef) + 0.95f * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 1)
            {
                //Air and Nitrogen (75% nitrogen
                cgas = 12 * (0.25 * interpolate(ktemp1, conh2, 5, tRef) + 0.75 * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 2)
            {
                //Air and Nitrogen (50% nitrogen
                cgas = 12 * (0.50 * interpolate(ktemp1, conh2, 5, tRef) + 0.50 * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 3)
            {
                //Air and Nitrogen (25% nitrogen
                cgas = 12 * (0.75 * interpolate(ktemp1, conh2, 5, tRef) + 0.25 * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 11)
            {
                //Air and Nitrogen (x% nitrogen
                cgas = 12 * (hpercent * interpolate(ktemp1, conh2, 5, tRef) + (1-hpercent) * interpolate(ktemp1, conn2, 5, tRef));
            }

            //cgas = thermal conductivity of gas

            double ckOVR = Cmatl;
            double cGap = 0.8;
            // call backs the solid contribution out of the overall value, and the next line
            // rebuilds the layer value with cgas in the gas term.
            double call = (ckOVR - chgas * Math.Pow(cGap, 0.33)) / (1 - Math.Pow(cGap, 0.67));

            ctl = call * (1 - Math.Pow(cGap, 0.67)) + cgas * Math.Pow(cGap, 0.33);

            return ctl;
        }

        /// <summary>
        /// Unlike CondLayerSingle, this version numbers gas types from 1 and reads the base
        /// conductivity from the Temp/Cmatl table rather than taking a single value. Type 0
        /// bypasses the gas adjustment.
        /// </summary>
        public static double CondLayer(int numData, double tRef, double[] Temp, double[] Cmatl, int iGasType)
        {
            double chgas;
            double cl = 0;
            int iup = 0;

            double[] ktemp1 = { 500, 1000, 1500, 2000, 2500 };
            double[] conair = {0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };
            double[] conh2 = { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
            double[] conn2 = { 0.023, 0.0324, 0.0374, 0.0438, 0.0503 };
            double[] conar = { 0.0157, 0.0218, 0.0258, 0.0297, 0.0346 };

            double[] conco = { 0.0237, 0.0317, 0.04, 0.05, 0.06 };

            double[] conco2 = { 0.0205, 0.0324, 0.042, 0.051, 0.057 };

            double[] conh2o = { 0.0231, 0.0393, 0.048, 0.068, 0.075 };

            // Unmatched iGasType values other than 0 leave cl at 0, so the adjusted value is
            // reduced by the full air term.
            chgas = 12 * interpolate(ktemp1, conair, 5, tRef);

            if (iGasType == 1)
            {
                cl = 12 * interpolate(ktemp1, conair, 5, tRef);
            }
            else if (iGasType == 2)
            {
                cl = 12 * interpolate(ktemp1, conh2, 5, tRef);
            }
            else if (iGasType == 3)
            {
                cl = 12 * interpolate(ktemp1, conn2, 5, tRef);
            }
            else if (iGasType == 4)
            {
                cl = 12 * interpolate(ktemp1, conar, 5, tRef);
            }
            else if (iGasType == 5)
            {
                cl = 12 * (0.4f * interpolate(ktemp1, conh2, 5, tRef) + 0.4f * interpolate(ktemp1, conn2, 5, tRef) + 0.2f * interpolate(ktemp1, conco, 5, tRef));
            }
            else if (iGasType == 6)
            {
                cl = 12 * (0.15f * interpolate(ktemp1, conh2, 5, tRef) + 0.82f * interpolate(ktemp1, conn2, 5, tRef) + 0.03f * interpolate(ktemp1, conh2o, 5, tRef));
            }
            else if (iGasType == 7)
            {
                cl = 12 * (0.04f * interpolate(ktemp1, conh2, 5, tRef) + 0.8f * interpolate(ktemp1, conn2, 5, tRef) + 0.03f * interpolate(ktemp1, conco, 5, tRef) + 0.13f * interpolate(ktemp1, conco2, 5, tRef));
            }
            else if (iGasType == 8)
            {
                cl = 12 * (0.05f * interpolate(ktemp1, conh2, 5, tRef) + 0.95f * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 9)
            {
                cl = 12 * (0.25 * interpolate(ktemp1, conh2, 5, tRef) + 0.75 * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 10)
            {
                cl = 12 * (0.5 * interpolate(ktemp1, conh2, 5, tRef) + 0.5 * interpolate(ktemp1, conn2, 5, tRef));
            }
            else if (iGasType == 11)
            {
                cl = 12 * (0.75 * interpolate(ktemp1, conh2, 5, tRef) + 0.25 * interpolate(ktemp1, conn2, 5, tRef));
            }

            // Scanning from index 1 keeps the last i with tRef >= Temp[i]. iup stays 0 when no
            // entry qualifies. Temp and Cmatl must extend to index iup+1, which is numData+1 when
            // tRef is at or above Temp[numData].
            for (int i = 1; i <= numData; i++)
            {
                if (tRef >= Temp[i])
                {
                    iup = i;
                }
            }

            // frac is 0 at Temp[iup] and 1 at Temp[iup+1]. It exceeds 1 when tRef lies past
            // Temp[iup+1], giving linear extrapolation.
            double frac = (tRef - Temp[iup]) / (Temp[iup + 1] - Temp[iup]);

            double cmat = (Cmatl[iup + 1] - Cmatl[iup]) * frac + Cmatl[iup];

            double ckOVR = cmat;

            double cGap = 0.8;

            double call = (ckOVR - chgas * Math.Pow(cGap, 0.33)) / (1 - Math.Pow(cGap, 0.67));

            double ctl;
            //if gas is just air
            if (iGasType == 0)
            {
                ctl = cmat;
            }
            else
            {
                ctl = call * (1 - Math.Pow(cGap, 0.67)) + cl * Math.Pow(cGap, 0.33);
            }


            return ctl;
        }

        //see calculated values of k based on temp
        public static double[] getk(double[] temppt, int refpt, int condval, double[] ktmp, double[] kcond)
        {
            double[] outk = new double[refpt];
            for (int i = 0; i < refpt; i++)
            {
                // Each of the first refpt temperatures is interpolated over the first condval
                // table points. Both temppt and the table arrays must be at least that long.
                outk[i] = interpolate(ktmp, kcond, condval, temppt[i]);
            }
            return outk;

        }

        public static double[] HeatLossT(int numl, int[] numfl, double sr, double[] thl, double[,] kl, double[] cpl, double[] rhol, double th, double tc, double delx, double avel, double emiss, double hpercent, int fctype, int shtype, int gtype, int wtype, int condcalc, out  double hloss)
        {
            int numdel = 0;
            int ncond;
            double hradin, hrad, hconvout, heatloss = 0.0, hconvin;
            //characteristic length for convection
            double charlen = 36;

            // ncond has to match what kcalc reads for condcalc: 8 table values for type 3, and 6
            // otherwise (six polynomial coefficients or six table values).
            if (condcalc == 3)
            {
                ncond = 8;
            }
            else
            {
                ncond = 6;
            }

            for (int i = 0; i < numl; i++)
            {
                numdel = numdel + numfl[i];
            }

            // tref holds numdel+1 boundary temperatures: index 0 is the hot-side face, and index
            // numdel is the cold-side face of the last sub-layer.
            double[] tref = new double[numdel + 1];

            // The initial guess spaces boundaries evenly between th and tc, leaving room for the
            // films. With th 1000, tc 100 and numdel 6, delt is 100, tref runs 900 down to 300,
            // pin is 900 and pout is 200.
            double delt = (th - tc) / (numdel + 3);
            for (int i = 0; i < numdel + 1; i++)
            {
                tref[i] = th - delt * (i + 1);
            }

            double pin = th - delt;
            double pout = tc + delt;
            // A fixed five passes are made with no convergence test. Each pass uses the boundary
            // temperatures from the previous pass.
            for (int k = 0; k < 5; k++)
            {
                double radout = 0.0;

                hrad = Calchrad(emiss, pout, tc);
                hradin = Calchrad(emiss, th, pin);

                double gtempin = Avg(tref[0], th);
                double gtempout = Avg(tref[numdel], tc);


                // The hot side always uses forced convection at velocity 100 with the gas given by
                // gtype. The cold side always uses air, with fctype and avel chosen by the caller.
                hconvin = Calchconv(gtype, 1, wtype, 100, gtempin, th, charlen);
                hconvout = Calchconv(0, fctype, wtype, avel, gtempout, tc, charlen);
                double[] tpavg = new double[numdel];
                for (int j = 0; j < numdel; j++)
                {
                    tpavg[j] = Avg(tref[j], tref[j + 1]);
                }

                double[] stemp = new double[ncond];
                double[] radius;
                double denum;
                double[] resist = new double[numdel];
                double resin = 0.0;
                double resout = 0.0;
                int ncnt = 0;

                if (shtype == 1)
                {
                    radius = new double[numdel];
                    for (int j = 0; j < numl; j++)
                    {
                        if (j == 0)
                        {
                            ncnt = 0;
                        }
                        else
                        {
                            ncnt = ncnt + numfl[j - 1];
                        }
                        for (int l = 0; l < ncond; l++)
                        {
                            // kl is indexed [coefficient, layer], so column j supplies layer j's
                            // kcalc input.
                            stemp[l] = kl[l, j];
                        }
                        for (int l = 0; l < numfl[j]; l++)
                        {
                            // The first sub-layer grows outward from sr. Every later sub-layer
                            // adds delx to the previous outer radius, so radout ends as sr +
                            // numdel*delx.
                            if (j == 0 && l == 0)
                            {
                                radius[ncnt + l] = sr + delx;
                                // Cylindrical wall resistance is 12*ln(r2/r1)/(2*pi*k). The
                                // conductivity is evaluated at the sub-layer's mean temperature
                                // from the previous pass.
                                resist[ncnt + l] = 12.0 * Math.Log(radius[ncnt + l] / sr) / (2 * Math.PI * SSHLoss.kcalc(tpavg[ncnt + l], stemp, gtype, condcalc, hpercent));
                                radout = radius[ncnt + l];
                            }
                            else
                            {
                                radius[ncnt + l] = radius[ncnt + l - 1] + delx;
                                resist[ncnt + l] = 12.0 * Math.Log(radius[ncnt + l] / radius[ncnt + l - 1]) / (2 * Math.PI * SSHLoss.kcalc(tpavg[ncnt + l], stemp, gtype, condcalc, hpercent));
                                radout = radius[ncnt + l];
                            }
                        }
                    }
                    // Film resistances use the inner radius sr on the hot side and the outermost
                    // radius on the cold side. This matches the per-area basis of the cylindrical
                    // sub-layer terms.
                    resin = 12.0 / (2 * Math.PI * (hconvin + hradin) * sr);
                    resout = 12.0 / (2 * Math.PI * (hconvout + hrad) * radout);
                }
                else
                {
                    for (int j = 0; j < numl; j++)
                    {
                        if (j == 0)
                        {
                            ncnt = 0;
                        }
                        else
                        {
                            ncnt = ncnt + numfl[j - 1];
                        }
                        for (int l = 0; l < ncond; l++)
                        {
                            stemp[l] = kl[l, j];
                        }
                        for (int l = 0; l < numfl[j]; l++)
                        {
                            // For a flat wall, each sub-layer has the same thickness delx, so its
                            // resistance is delx/k.
                            resist[ncnt + l] = delx / SSHLoss.kcalc(tpavg[ncnt + l], stemp, gtype, condcalc, hpercent);
                        }
                    }
                    resin = 1 / (hconvin + hradin);
                    resout = 1 / (hconvout + hrad);
                }

                denum = 0.0;
                for (int j = 0; j < numdel; j++)
                {
                    denum = denum + resist[j];
                }
                denum = denum + resin + resout;

                // Total temperature drop divided by total series resistance gives the heat flow,
                // which is returned through hloss after the last pass.
                heatloss = (th - tc) / denum;

                for (int j = 0; j < numdel + 1; j++)
                {
                    if (j == 0)
                    {
                        // Boundary temperatures are recomputed by subtracting each resistance's
                        // drop in order. tref[numdel] then equals tc + heatloss*resout, up to
                        // rounding.
                        tref[j] = th - heatloss * resin;
                    }
                    else
                    {
                        tref[j] = tref[j - 1] - heatloss * resist[j - 1];
                    }
                }

                // The new face temperatures feed the radiation coefficients on the next pass, in
                // place of the initial guesses pin = th - delt and pout = tc + delt.
                pin = tref[0];
                pout = tref[numdel];

            }

            hloss = heatloss;

            return tref;

        }

    }

}
