/*
 * Estimates combustion quantities, chiefly a required heat input and its derived air and flue
 * terms, from fuel and air composition and a total heat duty. Three rate methods share one
 * pattern: they build flue-gas component amounts, sum per-gas values from calchgas at fixed and
 * process temperatures, form a dimensionless divisor, and divide TotHeat by it. Flame and flue
 * temperatures are then found by solving CalcFlueEnthapy(T) equal to an available heat. Each of
 * those solvers steps 100 degrees to bracket a sign change, then refines with secant updates.
 * Every method is static and shares no state, so calls can come in any order.
 */
using System;

namespace CalcCombust
{
    /// <summary>
    /// Holds only static members, so it is used without creating an instance.
    /// </summary>
    public class CombUtil
    {
        /// <summary>
        /// Linear map from ftemp; for example, 1000.0 gives 740 + 758 = 1498.0. The nine-argument
        /// overload of the same name solves iteratively instead.
        /// </summary>
        static public double CalcFlueTemp(double ftemp)
        {
            double ans = 740.0 + 0.758 * ftemp;
            return ans;
        }

        /// <summary>
        /// Returns a 10-element array: [0] and [1] are TotHeat divided by the two divisors exc1 and
        /// exc2, [2] the heat beyond TotHeat, [3] and [4] the scale factor airftr and its product
        /// with cleftr, [5] 100 times exc1, [6] the scaled air term, [7] the temperature from
        /// CalcFlueTemp, [8] and [9] airftr times ftcp and f2. o2p, o2t, flhv and fsg are accepted
        /// but do not enter any expression.
        /// </summary>
        static public double[] CalcFuelRate(double TotHeat, double ftemp, double flexp, double o2p, double exap,
            double o2t, double cat, double fuelt,
            double faf, double fco2, double fh2o, double fn2, double fhhv, double flhv, double fsg,
            double fpch4, double fpc2h2, double fph2, double fpo2, double fpn2, double fpco2, double fpco, double fph2o)
        {
            int ncnt = 10;
            double[] ans;
            // aro2 and aro2i add up to exactly 1.0, so the excess air faf * exap / 100 is split
            // between ffn2 and ffo2 in these two fractions.
            double aro2 = 0.767635;
            double aro2i = 0.232365;
            double rco2 = 0.115;
            double rh2o = 0.0831;
            double rn2 = 0.0727;
            double ro2 = 0.048;
            double flctemp;
            double ftcp;
            double ftcpi;
            double ffco2;
            double ffh2o;
            double ffn2;
            double ffo2;
            double cleftr;
            double cprftr;
            double f2, f3;
            double excleft;
            double exprft;
            double gflrate;
            double gfrate;
            double gsleft;
            // Fixed second evaluation temperature; the gfrate and gsleft sums are taken here
            // rather than at the flue temperature.
            double tempdel = 350.0;
            ans = new double[ncnt];

            // The flue temperature comes from ftemp through the linear one-argument overload and
            // feeds the ftcpi sum below.
            flctemp = CalcFlueTemp(ftemp);

            // flexp is a percentage, so 25.0 becomes 0.25. This fraction weights the two
            // temperature sums in the divisor and picks the branch below.
            excleft = flexp / 100.0;

            // With exap = 20 and faf = 10, the excess part is 10 * 0.2 = 2, so ffn2 gains 2 *
            // 0.767635 = 1.53527 and ffo2 gets 2 * 0.232365 = 0.46473.
            ffn2 = fn2 + faf * (exap / 100.00) * aro2; // moles per lb coal
            ffo2 = faf * (exap / 100.0) * aro2i;
            ffco2 = fco2;
            ffh2o = fh2o;

            // Plain sum of the four flue amounts; it is returned only after scaling, in ans[8].
            ftcp = ffco2 + ffh2o + ffn2 + ffo2; //moles per lb coal

            // Total air including the excess, for example faf = 10 and exap = 20 give 12.
            cleftr = faf * (1.0 + exap / 100.0);

            f2 = ffco2 / rco2 + ffh2o / ro2 + ffn2 / rn2 + ffo2 / rh2o;

            // Type 1 of calchgas evaluated at cat, scaled by the total air.
            cprftr = cleftr * calchgas(1, cat);

            // Per-component values at fuelt, each weighted by its fuel fraction; calchgas types 8
            // and 9 have identical coefficients, so fpch4 and fpc2h2 are weighted alike.
            f3 = fpch4 * calchgas(8, fuelt) + fpc2h2 * calchgas(9, fuelt) +
                fph2 * calchgas(7, fuelt) + fpo2 * calchgas(5, fuelt) + fpn2 * calchgas(4, fuelt) +
                fpco2 * calchgas(2, fuelt) + fpco * calchgas(6, fuelt) + fph2o * calchgas(3, fuelt);

            // Same four-gas sum that CalcFlueEnthapy computes, here at the flue temperature
            // flctemp.
            ftcpi = ffco2 * calchgas(2, flctemp) + ffh2o * calchgas(3, flctemp) +
                ffn2 * calchgas(4, flctemp) + ffo2 * calchgas(5, flctemp);

            // gflrate and gsleft are the two temperature sums less the fixed 1056.0, and they feed
            // only exc2, so ans[0] and ans[1] differ just by this offset.
            gflrate = ftcpi - 1056.0;

            gfrate = ffco2 * calchgas(2, tempdel) + ffh2o * calchgas(3, tempdel) +
                ffn2 * calchgas(4, tempdel) + ffo2 * calchgas(5, tempdel);

            gsleft = gfrate - 1056.0;

            double exc1 = 0.0;
            double exc2 = 0.0;
            // With excleft at zero, exc1 reduces to 1 + (cprftr + f3 - ftcpi) / fhhv. For a
            // positive excleft the weights swap, so ftcpi takes excleft and gfrate takes 1 -
            // excleft. A negative flexp matches neither branch, leaving exc1 and exc2 at 0.0, so
            // the divisions below give an infinite or NaN value.
            if (excleft == 0.0)
            {
                exc1 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gfrate / fhhv - (1.0 - excleft) * ftcpi / fhhv;
                exc2 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gsleft / fhhv - (1.0 - excleft) * gflrate / fhhv;
            }

            else if (excleft > 0.0)
            {
                exc1 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * ftcpi / fhhv - (1.0 - excleft) * gfrate / fhhv;
                exc2 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gflrate / fhhv - (1.0 - excleft) * gsleft / fhhv;
            }

            // Dividing by the dimensionless exc1 gives a quantity in the same units as TotHeat; if
            // exc1 is 0.1, TotHeat 1000 yields 10000.
            exprft = TotHeat / exc1;

            double exprft2 = TotHeat / exc2;

            double cprkftr = cprftr * exprft / fhhv;
            double fprkftr = f3 * exprft / fhhv;

            // airftr is exprft expressed in multiples of fhhv, and it scales every per-unit amount
            // reported in ans[3], ans[4], ans[8] and ans[9].
            double airftr = exprft / fhhv;
            double airlhv = airftr * cleftr;

            // Heat carried in from air and fuel on top of exprft, less the requested TotHeat.
            double exheat = exprft + cprkftr + fprkftr - TotHeat;

            double exAir = 100.0 * exc1;
            double exOxy = exAir;

            ans[0] = exprft;
            ans[1] = exprft2;
            ans[2] = exheat;
            ans[3] = airftr;
            ans[4] = airlhv;
            ans[5] = exOxy;
            ans[6] = cprkftr;
            ans[7] = flctemp;
            // Converts the per-unit flue totals into totals at the computed rate.
            ans[8] = airftr * ftcp;
            ans[9] = airftr*f2;
            

            return ans;
        }

         /// <summary>
         /// Same computation as CalcFuelRate, but ftemp is used directly as the flue temperature.
         /// It also solves for a flame temperature and returns 18 values: the first ten in the same
         /// order as CalcFuelRate, with [7] holding ftemp, then the flame temperature, the four
         /// flue amounts, fhhv, cprftr and f3.
         /// </summary>
         static public double[] CalcFuelRateFlueTemp(double TotHeat, double ftemp, double flexp, double o2p, double exap,
            double o2t, double cat, double fuelt,
            double faf, double fco2, double fh2o, double fn2, double fhhv, double flhv, double fsg,
            double fpch4, double fpc2h2, double fph2, double fpo2, double fpn2, double fpco2, double fpco, double fph2o)
        {
            int ncnt = 18;
            double[] ans;
            double aro2 = 0.767635;
            double aro2i = 0.232365;
            double rco2 = 0.115;
            double rh2o = 0.0831;
            double rn2 = 0.0727;
            double ro2 = 0.048;
            double flctemp;
            double ftcp;
            double ftcpi;
            double ffco2;
            double ffh2o;
            double ffn2;
            double ffo2;
            double cleftr;
            double cprftr;
            double f2, f3;
            double excleft;
            double exprft;
            double gflrate;
            double gfrate;
            double gsleft;
            double tempdel = 350.0;
            ans = new double[ncnt];

            // Unlike CalcFuelRate, the linear CalcFlueTemp conversion is not applied here.
            flctemp = ftemp;

            excleft = flexp / 100.0;

            ffn2 = fn2 + faf * (exap / 100.00) * aro2; // moles per lb coal
            ffo2 = faf * (exap / 100.0) * aro2i;
            ffco2 = fco2;
            ffh2o = fh2o;

            ftcp = ffco2 + ffh2o + ffn2 + ffo2; //moles per lb coal

            cleftr = faf * (1.0 + exap / 100.0);

            f2 = ffco2 / rco2 + ffh2o / ro2 + ffn2 / rn2 + ffo2 / rh2o;

            cprftr = cleftr * calchgas(1, cat);

            f3 = fpch4 * calchgas(8, fuelt) + fpc2h2 * calchgas(9, fuelt) +
                fph2 * calchgas(7, fuelt) + fpo2 * calchgas(5, fuelt) + fpn2 * calchgas(4, fuelt) +
                fpco2 * calchgas(2, fuelt) + fpco * calchgas(6, fuelt) + fph2o * calchgas(3, fuelt);

            ftcpi = ffco2 * calchgas(2, flctemp) + ffh2o * calchgas(3, flctemp) +
                ffn2 * calchgas(4, flctemp) + ffo2 * calchgas(5, flctemp);

            gflrate = ftcpi - 1056.0;

            gfrate = ffco2 * calchgas(2, tempdel) + ffh2o * calchgas(3, tempdel) +
                ffn2 * calchgas(4, tempdel) + ffo2 * calchgas(5, tempdel);

            gsleft = gfrate - 1056.0;

            double exc1 = 0.0;
            double exc2 = 0.0;
            if (excleft == 0.0)
            {
                exc1 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gfrate / fhhv - (1.0 - excleft) * ftcpi / fhhv;
                exc2 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gsleft / fhhv - (1.0 - excleft) * gflrate / fhhv;
            }

            else if (excleft > 0.0)
            {
                exc1 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * ftcpi / fhhv - (1.0 - excleft) * gfrate / fhhv;
                exc2 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gflrate / fhhv - (1.0 - excleft) * gsleft / fhhv;
            }

            exprft = TotHeat / exc1;

            double exprft2 = TotHeat / exc2;

            double cprkftr = cprftr * exprft / fhhv;
            double fprkftr = f3 * exprft / fhhv;

            double airftr = exprft / fhhv;
            double airlhv = airftr * cleftr;

            double exheat = exprft + cprkftr + fprkftr - TotHeat;

            // Passes exprft as qgross and TotHeat as qavail; the solver lowers the available heat
            // by fhhv * TotHeat / exprft, which equals fhhv * exc1.
            double flueTemp = CalcFlueTemp(exprft, TotHeat, fhhv, cprftr, f3, fco2, fh2o, ffn2, ffo2);

            double exAir = 100.0 * exc1;
            double exOxy = exAir;

            // The flame temperature uses the full fhhv + cprftr + f3 as available heat, so no
            // fraction of it is removed.
            double flameTemp = CalcFlameTemp(fhhv, cprftr, f3, fco2, fh2o, ffn2, ffo2);

            ans[0] = exprft;
            ans[1] = exprft2;
            ans[2] = exheat;
            ans[3] = airftr;
            ans[4] = airlhv;
            ans[5] = exOxy;
            ans[6] = cprkftr;
            ans[7] = ftemp;
            ans[8] = airftr * ftcp;
            ans[9] = airftr * f2;
            ans[10] = flameTemp;
            ans[11] = fco2;
            ans[12] = fh2o;
            ans[13] = ffn2;
            ans[14] = ffo2;
            ans[15] = fhhv;
            ans[16] = cprftr;
            ans[17] = f3;
            return ans;
        }

        /// <summary>
        /// Variant whose flue gas also includes hcl, so2 and ash terms, and whose fuel has
        /// chlorine, sulfur and ash fractions; it returns only the first seven values of
        /// CalcFuelRate's layout.
        /// </summary>
        static public double[] CalcFuelRateS(double TotHeat, double ftemp, double flexp, double o2p, double exap,
            double o2t, double cat, double fuelt,
        double faf, double fco2, double fhcl, double fso2, double fh2o, double fn2, double fash, double fhhv, double flhv, double fsg,
        double fpcl, double fps, double fph2, double fpo2, double fpn2, double fpco2, double fph2o, double fpash)
        {
            int ncnt = 7;
           
            double[] ans;
            double aro2 = 0.767635;
            double aro2i = 0.232365;
           
            double flctemp;
            
            double cleftr;
            double cprftr;
            
            double f2, f3;
            double excleft;
            double exprft;
            
            double tempdel = 350.0;
            ans = new double[ncnt];

            // As in CalcFuelRate, ftemp passes through the linear conversion first.
            flctemp = CalcFlueTemp(ftemp);

            excleft = flexp / 100.0;

            double ffn2 = fn2 + faf * (exap / 100.00) * aro2;
            double ffo2 = faf * (exap / 100.0) * aro2i;

            cleftr = faf * (1.0 + exap / 100.0);

            // Fuel terms use the fixed-slope types 12 to 14 for the cl, s and ash fractions, each
            // being a slope times (fuelt - 60).
            f3 = fpcl * calchgas(14, fuelt) + fps * calchgas(13, fuelt) +
               fph2 * calchgas(7, fuelt) + fpo2 * calchgas(5, fuelt) + fpn2 * calchgas(4, fuelt) +
               fpco2 * calchgas(2, fuelt) + fpash * calchgas(12, fuelt) + fph2o * calchgas(3, fuelt);
 
            double exc1 = 0.0;
            double exc2 = 0.0;
            // Here gflrate is the full seven-term sum at the flue temperature and gflrate1 is that
            // sum less 1056.0, the reverse of CalcFuelRate's naming, where gflrate is the reduced
            // value.
            double gflrate = fco2 * calchgas(2, flctemp) + fhcl * calchgas(11, flctemp) + fso2 * calchgas(10, flctemp) +
                fash * calchgas(12, flctemp) + fh2o * calchgas(3, flctemp) + ffn2 * calchgas(4, flctemp) + ffo2 * calchgas(5, flctemp);
            double gfrate = fco2 * calchgas(2, tempdel) + fhcl * calchgas(11, tempdel) + fso2 * calchgas(10, tempdel) +
                fash * calchgas(12, tempdel) + fh2o * calchgas(3, tempdel) + ffn2 * calchgas(4, tempdel) + ffo2 * calchgas(5, tempdel);
            double gsleft = gfrate - 1056.0;
            double gflrate1 = gflrate - 1056.0;
            cprftr = cleftr * calchgas(1, cat);

            // Same weighting and same fallthrough as CalcFuelRate: a negative flexp leaves both
            // divisors at zero.
            if (excleft == 0.0)
            {
                exc1 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gfrate / fhhv - (1.0 - excleft) * gflrate / fhhv;
                exc2 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gsleft / fhhv - (1.0 - excleft) * gflrate1 / fhhv;
            }
            else if (excleft > 0.0)
            {
                exc1 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gflrate / fhhv - (1.0 - excleft) * gfrate / fhhv;
                exc2 = 1.0 + cprftr / fhhv + f3 / fhhv - excleft * gflrate1 / fhhv - (1.0 - excleft) * gsleft / fhhv;
            }

            // Results follow the same formulas as CalcFuelRate, so indices 0 to 6 carry the same
            // meanings.
            exprft = TotHeat / exc1;

            double exprft2 = TotHeat / exc2;

            double cprkftr = cprftr * exprft / fhhv;
            double fprkftr = f3 * exprft / fhhv;

            double airftr = exprft / fhhv;
            double airlhv = airftr * cleftr;

            double exheat = exprft + cprkftr + fprkftr - TotHeat;

            double exAir = 100.0 * exc1;
            double exOxy = exAir;

            ans[0] = exprft;
            ans[1] = exprft2;
            ans[2] = exheat;
            ans[3] = airftr;
            ans[4] = airlhv;
            ans[5] = exOxy;
            ans[6] = cprkftr;

            return ans;
        }
         
        /// <summary>
        /// Linear interpolation in a 17-point table; temperatures under 32.0 return 0.24028 and
        /// those over 2960.0 return 0.29631.
        /// </summary>
        static public double calaircp(double T)
        {
            double ahcp = 0.0;
            int np = 17;
            // The temperatures must stay ascending, and temparr and cparr must keep the same
            // length as np, because interpolate relies on all three.
            double[] temparr = {32.0,44.3,60.0,80.3,116.0,152.0,188.0,224.0,260.0,
                440.0,620.0,800.0,980.0,1160.0,1520.0,2240.0,2960.0};
            double[] cparr ={0.24028,0.24028,0.2403,0.24036,0.24052,0.241,0.24123,0.24171,0.24219,0.24597,
                0.25103,0.25675,0.26249,0.26772,0.27675,0.28901,0.29631};
            ahcp = interpolate(temparr, cparr, np, T);
            return ahcp;
        }

        /// <summary>
        /// Piecewise-linear lookup that clamps at both ends. xarray must be ascending, and ninp
        /// must not exceed either array's length. An empty array fails on the first index.
        /// </summary>
        static public double interpolate(double[] xarray, double[] yarray, int ninp, double xv)
        {
            double yout, xxv, slp, dx;
            int ffg;

            xxv = xv;
            yout = 0.0;
            ffg = 0;

            // An xv equal to xarray[0] also takes this branch and returns yarray[0] exactly.
            if (xxv <= xarray[0])
            { yout = yarray[0]; }
            else if (xxv > xarray[ninp - 1])
            { yout = yarray[ninp - 1]; }
            else
            {
                // The flag ffg keeps only the first segment whose right end is at or above xv;
                // later iterations still run but change nothing.
                for (int i = 1; i < ninp; i++)
                {
                    if (xxv <= xarray[i] && ffg == 0)
                    {
                        // With calaircp at T = 50: the slope is (0.2403 - 0.24028) / (60 - 44.3),
                        // about 1.274e-6, dx is 5.7, so the result is about 0.2402873.
                        slp = (yarray[i] - yarray[i - 1]) / (xarray[i] - xarray[i - 1]);
                        dx = xxv - xarray[i - 1];
                        yout = yarray[i - 1] + slp * dx;
                        ffg = 1;
                    }
                }
            }

            return yout;
        }

        /// <summary>
        /// Finds the temperature at which CalcFlueEnthapy of the given flue amounts equals fhhv +
        /// hair + hfuel. The search starts at 2000.0, brackets the root in 100-degree steps, then
        /// refines it with secant steps.
        /// </summary>
        static public double CalcFlameTemp(double fhhv, double hair, double hfuel,
            double fco2, double fh2o, double fn2, double fo2 )
        {
           
            double flatemp = 2000.0;
            double gflatemp = 0.0;
            int kdxx = 0;
            int kdxx1 = 0;
            int kdxx2 = 0;

            // The residual fval is positive when the available heat exceeds the flue enthalpy at
            // the guess, so the root lies higher.
            double qavail = fhhv + hair + hfuel;
            double qgz1 = flatemp;
            double fval = qavail - CalcFlueEnthapy(qgz1, fco2, fh2o, fn2, fo2);
            double fvalz1 = fval;
            double qgz2 = qgz1;

            // A negative residual means 2000 is too hot, so the guess steps down until the
            // residual turns positive. Each stepping loop stops after 1000 steps even if the sign
            // never changes.
            if (fval < 0)
            {
                while (fvalz1 <= 0)
                {
                    qgz2 -= 100.00;
                    fvalz1 = qavail - CalcFlueEnthapy(qgz2, fco2, fh2o, fn2, fo2);
                    kdxx1 += 1;
                    if (kdxx1 >= 1000) { break; }
                }
            }
            else if (fval > 0)
            {
                while (fvalz1 >= 0)
                {
                    qgz2 += 100.00;
                    fvalz1 = qavail - CalcFlueEnthapy(qgz2, fco2, fh2o, fn2, fo2);
                    kdxx2 += 1;
                    if (kdxx2 >= 1000) { break; }
                }
            }
            else
            {
                // An exact zero residual at the starting guess returns 2000.0 at once.
                gflatemp = qgz1;
                 return gflatemp;
            }

            // Secant refinement stops when the residual magnitude is 0.01 or less, or after 200
            // updates, returning the latest estimate in either case.
            while (Math.Abs(fvalz1) > 0.01 && kdxx < 200)
            {
                double xx1 = qgz2;
                // Equal residuals would make the secant denominator zero, so the current point is
                // returned instead of dividing.
                if (fvalz1 == fval)
                {
                    gflatemp = qgz2;
                    return gflatemp;
                }
                double xx1v = fvalz1;
                // The first update uses the 2000.0 start and the last stepped point, which bracket
                // the sign change; later updates use the two most recent estimates.
                qgz2 = (qgz1 * fvalz1 - qgz2 * fval) / (fvalz1 - fval);
                fvalz1 = qavail - CalcFlueEnthapy(qgz2, fco2, fh2o, fn2, fo2);

                // Shift the pair: the point just replaced becomes the older point for the next
                // secant step.
                qgz1 = xx1;
                fval = xx1v;

                kdxx += 1;
            }

            gflatemp = qgz2;
            return gflatemp;
        }

         /// <summary>
         /// Same bracket-then-secant solver as CalcFlameTemp, but the target heat is reduced by
         /// fhhv * qavail / qgross before solving. hair and hfuel enter only the target, and the
         /// search again starts from 2000.0.
         /// </summary>
         static public double CalcFlueTemp(double qgross, double qavail, double fhhv, double hair, double hfuel,
            double fco2, double fh2o, double fn2, double fo2  )
        {
           
            double flatemp = 2000.0;
            double gflatemp = 0.0;
            int kdxx = 0;
            int kdxx1 = 0;
            int kdxx2 = 0;

            // If, for example, qavail is half of qgross, half of fhhv is subtracted from fhhv +
            // hair + hfuel.
            double qavail1 = fhhv + hair + hfuel - fhhv * qavail / qgross;
            double qgz1 = flatemp;
            double fval = qavail1 - CalcFlueEnthapy(qgz1, fco2, fh2o, fn2, fo2);
            double fvalz1 = fval;
            double qgz2 = qgz1;

            if (fval < 0)
            {
                while (fvalz1 <= 0)
                {
                    qgz2 -= 100.00;
                    fvalz1 = qavail1 - CalcFlueEnthapy(qgz2, fco2, fh2o, fn2, fo2);
                    kdxx1 += 1;
                    if (kdxx1 >= 1000) { break; }
                }
            }
            else if (fval > 0)
            {
                while (fvalz1 >= 0)
                {
                    qgz2 += 100.00;
                    fvalz1 = qavail1 - CalcFlueEnthapy(qgz2, fco2, fh2o, fn2, fo2);
                    kdxx2 += 1;
                    if (kdxx2 >= 1000) { break; }
                }
            }
            else
            {
                gflatemp = qgz1;
                 return gflatemp;
            }

            while (Math.Abs(fvalz1) > 0.01 && kdxx < 200)
            {
                double xx1 = qgz2;
                if (fvalz1 == fval)
                {
                    gflatemp = qgz2;
                    return gflatemp;
                }
                double xx1v = fvalz1;
                qgz2 = (qgz1 * fvalz1 - qgz2 * fval) / (fvalz1 - fval);
                fvalz1 = qavail1 - CalcFlueEnthapy(qgz2, fco2, fh2o, fn2, fo2);

                qgz1 = xx1;
                fval = xx1v;

                kdxx += 1;
            }

            gflatemp = qgz2;
            return gflatemp;
        }

        /// <summary>
        /// Solves for the temperature at which CalcFlueEnthapy equals flueh divided by fluem. The
        /// search starts 5 degrees below tin and uses the same stepping and secant scheme as
        /// CalcFlameTemp.
        /// </summary>
        static public double getFlueTenpNew(double fluem, double flueh, double fco2, double fh2o, double fn2, double fo2, double tin)
        {
            double igtemp1;
            int kdxx = 0;
            int kdxx1 = 0;
            int kdxx2 = 0;

            // flueh is converted to a per-unit target; a zero fluem gives an infinite or NaN
            // target.
            double qavail = flueh / fluem;
            // The start point also serves as the older secant point, so ftin changes during
            // refinement.
            double ftin = tin - 5.0;

            double fval = qavail - CalcFlueEnthapy(ftin, fco2, fh2o, fn2, fo2);

            double fvalz1 = fval;
            double igtemp = ftin;

            if (fval < 0)
            {
                while (fvalz1 <= 0)
                {
                    igtemp -= 100.00;
                    fvalz1 = qavail - CalcFlueEnthapy(igtemp, fco2, fh2o, fn2, fo2);
                    kdxx1 += 1;
                    if (kdxx1 >= 1000) { break; }
                }
            }
            else if (fval > 0)
            {
                while (fvalz1 >= 0)
                {
                    igtemp += 100.00;
                    fvalz1 = qavail - CalcFlueEnthapy(igtemp, fco2, fh2o, fn2, fo2);
                    kdxx2 += 1;
                    if (kdxx2 >= 1000) { break; }
                }
            }
            else
            {
                igtemp1 = igtemp;
                return igtemp1;
            }

            while (Math.Abs(fvalz1) > 0.01 && kdxx < 200)
            {
                double xx1 = igtemp;
                if (fvalz1 == fval)
                {
                    igtemp1 = igtemp;
                    return igtemp1;
                }
                double xx1v = fvalz1;
                // Same secant update as in CalcFlameTemp, with ftin as the older point and igtemp
                // as the newer.
                igtemp = (ftin * fvalz1 - igtemp * fval) / (fvalz1 - fval);
                fvalz1 = qavail - CalcFlueEnthapy(igtemp, fco2, fh2o, fn2, fo2);

                ftin = xx1;
                fval = xx1v;

                kdxx += 1;
            }

            igtemp1 = igtemp;
            return igtemp1;
        }
      
        /// <summary>
        /// Weighted sum of the calchgas types 2 to 5 at one temperature; all three temperature
        /// solvers call it as the function whose value they match.
        /// </summary>
        static public double CalcFlueEnthapy(double fltemp, double fco2, double fh2o,  double fn2, double fo2)
        {
            double flueenth = 0.0;
            // The weights come in as given; callers pass flue amounts, not fractions, so the
            // result scales with the amounts.
            flueenth =  fco2 * calchgas(2, fltemp) + fh2o * calchgas(3, fltemp) + fn2 * calchgas(4, fltemp) + fo2 * calchgas(5, fltemp);
            return flueenth;
        }

        /// <summary>
        /// Evaluates a per-type function of T: types 1 to 10 use a quartic polynomial, a0 + a1*T +
        /// a2*T^2 + a3*T^3 + a4*T^4, and types 11 to 14 use a fixed slope times (T - 60).
        /// </summary>
        static public double calchgas(int gtype, double T)
        {
            double[] p1 = {-14.314,0.2373,0.000015375,-0.00000000088551,-0.000000000000025541}; 
            double[] p2 ={-12.06,0.198,0.00005357,-0.000000008209,0.00000000000003132};
            double[] p3 ={1030.3,0.4349,0.00004155,0.0000000001112,0.00000000000002340};
            double[] p4 ={-14.7,0.2439,0.00001324,-0.0000000001515,-0.00000000000001505};
            double[] p5 ={-13.04,0.2154,0.00002243,-0.000000002880,-0.00000000000006020};
            double[] p6 ={-14.67,0.24342,0.000016518,-0.00000000089756,-0.00000000000001767};
            double[] p7 ={-208.37,3.4735,0.0000059378,0.000000024803,-0.000000000000039248};
            double[] p8 ={-27.05,0.43071,0.00033842,-0.000000050033,0.00000000000091663};
            double[] p9 ={-27.05,0.43071,0.00033842,-0.000000050033,0.00000000000091663};
            double[] p10 ={-8.867,0.1453,0.000035,-0.000000006,-0.00000000000003};
            double p11 = 0.194;
            double p12 = 0.2;
            double p13 = 0.19;
            double p14 = 0.229;

            // A gtype outside 1 to 14 matches no case and returns this 0.0, so a wrong type code
            // silently adds nothing to a caller's sum.
            double chgas = 0.0;

            switch (gtype)
            {
                case 1:
                    chgas = p1[0] + p1[1] * Math.Pow(T, 1) + p1[2] * Math.Pow(T, 2) + p1[3] * Math.Pow(T, 3) + p1[4] * Math.Pow(T, 4);
                    break;
                case 2:
                    chgas = p2[0] + p2[1] * Math.Pow(T, 1) + p2[2] * Math.Pow(T, 2) + p2[3] * Math.Pow(T, 3) + p2[4] * Math.Pow(T, 4);
                    break;
                case 3:
                    chgas = p3[0] + p3[1] * Math.Pow(T, 1) + p3[2] * Math.Pow(T, 2) + p3[3] * Math.Pow(T, 3) + p3[4] * Math.Pow(T, 4);
                    break;
                case 4:
                    chgas = p4[0] + p4[1] * Math.Pow(T, 1) + p4[2] * Math.Pow(T, 2) + p4[3] * Math.Pow(T, 3) + p4[4] * Math.Pow(T, 4);
                    break;
                case 5:
                    chgas = p5[0] + p5[1] * Math.Pow(T, 1) + p5[2] * Math.Pow(T, 2) + p5[3] * Math.Pow(T, 3) + p5[4] * Math.Pow(T, 4);
                    break;
                case 6:
                    chgas = p6[0] + p6[1] * Math.Pow(T, 1) + p6[2] * Math.Pow(T, 2) + p6[3] * Math.Pow(T, 3) + p6[4] * Math.Pow(T, 4);
                    break;
                case 7:
                    chgas = p7[0] + p7[1] * Math.Pow(T, 1) + p7[2] * Math.Pow(T, 2) + p7[3] * Math.Pow(T, 3) + p7[4] * Math.Pow(T, 4);
                    break;
                case 8:
                    chgas = p8[0] + p8[1] * Math.Pow(T, 1) + p8[2] * Math.Pow(T, 2) + p8[3] * Math.Pow(T, 3) + p8[4] * Math.Pow(T, 4);
                    break;
                case 9:
                    chgas = p9[0] + p9[1] * Math.Pow(T, 1) + p9[2] * Math.Pow(T, 2) + p9[3] * Math.Pow(T, 3) + p9[4] * Math.Pow(T, 4);
                    break;
                case 10:
                    chgas = p10[0] + p10[1] * Math.Pow(T, 1) + p10[2] * Math.Pow(T, 2) + p10[3] * Math.Pow(T, 3) + p10[4] * Math.Pow(T, 4);
                    break;
                case 11:
                    // The linear types give zero at T = 60; for example, type 12 at 360 gives 0.2
                    // * 300 = 60.
                    chgas = p11 * (T - 60);
                    break;
                case 12:
                    chgas = p12 * (T - 60);
                    break;
                case 13:
                    chgas = p13 * (T - 60);
                    break;
                case 14:
                    chgas = p14 * (T - 60);
                    break;    
               
            }
            
            return chgas;
        }

    }

  
}
