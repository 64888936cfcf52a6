/*
 * Static heat-transfer helpers. They cover gas property tables and polynomials, convection and
 * radiation film coefficients, view factors, and radiant losses through doors, slots, gaps,
 * openings and rolls. They also give the sensible heat of gas, fluid and pier flows. The
 * layered-wall solvers cut each layer into nodes of width delx or into given node counts, get node
 * conductivities from kcalc (which runs through interpolate and CondLayerSingle), get film
 * coefficients from Calchrad and Calchconv or Calchconv3D, and add series resistances to find one
 * flux. HeatLossT, HeatLossTF and HeatLossHL3D then march temperatures from the th side.
 * CalcTransProf takes such a node profile as its starting state and steps it in time through
 * SStransHC1 or SStransHC2. Nothing is kept between calls: every table is rebuilt inside the
 * method that uses it.
 */
using System;
using HeatTransCalcHC;

namespace ThermCalc
{
    /// <summary>
    /// Holds only static methods and local tables, so calls do not depend on one another.
    /// </summary>
    public class ThermUtil
    {

        /// <summary>
        /// Arithmetic mean; the solvers use it for film temperatures and for the mean temperature
        /// of each pair of neighbouring nodes.
        /// </summary>
        public static double Avg(double x, double y)
        {
            return (x + y) / 2;
        }

        /// <summary>
        /// Sensible heat per unit face area held by one planar slice of thickness delx, measured
        /// above a fixed 70-degree reference. Example: cp 0.2, rho 100, T 1070 and delx 1 give
        /// 0.2*1*1000*100/12 ≈ 1666.7. A T below 70 gives a negative result.
        /// </summary>
        public static double HeatStore(double cp, double rho, double T, double delx)
        {
            double tinf = 70;
            return cp * delx * (T - tinf) * rho / 12;
        }

        /// <summary>
        /// Puts two surface resistances (1-E)/(A*E), one for the source and one for the sink, in
        /// series with a space resistance 1/(Asource*VF). It inverts the sum and divides by Asink.
        /// Example: both areas 1, both emissivities 0.8 and VF 1 give 0.25 + 0.25 + 1 = 1.5, so the
        /// result is 1/1.5 ≈ 0.667.
        /// </summary>
        public static double EquivEmiss(double Asource, double Esource, double Asink, double Esink, double VFSourceSink)
        {
            double R12, R, keep;

            R12 = (1 - Esource) / (Asource * Esource);
            R = (1 - Esink) / (Asink * Esink);
            keep = 1 / (Asource * VFSourceSink);
            return 1 / (R12 + R + keep) / Asink;
        }

        /// <summary>
        /// Cylindrical counterpart of HeatStore: the shell cross-section is pi*(r1^2 - r2^2), so r1
        /// must be the outer radius and r2 the inner one for a positive result; the solvers pass
        /// the inner radius first. Example: r2 10, r1 11, cp 0.2, rho 100 and T 1070 give
        /// 0.2*pi*21*1000*100/144 ≈ 9163.
        /// </summary>
        public static double HeatStoreR(double cp, double rho, double T, double r2, double r1)
        {
            double tinf = 70;
            return cp * System.Math.PI * (System.Math.Pow(r1, 2) - System.Math.Pow(r2, 2)) * (T - tinf) * rho / 144;
        }

        /// <summary>
        /// Returns a gas-corrected conductivity at T for a material described by the six entries of
        /// cf. With calctype 1, cf holds coefficients of a fifth-degree polynomial in T. With
        /// calctype 2, cf holds conductivities at the six reference temperatures below,
        /// interpolated linearly and held at the end values outside 100..2500. Any other calctype
        /// leaves the base value at 0. gtype is passed on to CondLayerSingle as its gas code.
        /// </summary>
        public static double kcalc(double T, double[] cf, int gtype, int calctype)
        {
            double[] refpt = new double[6];
            refpt[0] = 100;
            refpt[1] = 500;
            refpt[2] = 1000;
            refpt[3] = 1500;
            refpt[4] = 2000;
            refpt[5] = 2500;

            double Kg=0;

            if(calctype==1)
            {
                Kg = cf[0] + cf[1] * T + cf[2] * Math.Pow(T, 2) + cf[3] * Math.Pow(T, 3) + cf[4] * Math.Pow(T, 4) + cf[5] * Math.Pow(T, 5);
            }
            else if(calctype==2)
            {
                Kg = interpolate(refpt, cf, 6, T);
            }

            return CondLayerSingle(T, Kg, gtype);
        }

        /// <summary>
        /// For shtype 1, scales hl by 12/(2*pi*srad), the same factor the solvers apply to
        /// per-length cylinder results; every other shtype returns hl unchanged. Example: hl 10 and
        /// srad 6 give 120/(12*pi) ≈ 3.18.
        /// </summary>
        public static double ConvH(double hl, double srad, int utype, int shtype)
        {
            double keep;
            if (shtype == 1)
            {
                keep = 12 * hl / (System.Math.PI * 2 * srad);
            }
            else
            {
                keep = hl;
            }

            return keep;
        }

        /// <summary>
        /// Gas film coefficient from property tables picked by gtype 0..5 and read at the film
        /// temperature atemp; gtype 0 uses the values CondLayerSingle calls conair. fctype picks
        /// the correlation: 0 free convection, 1 flat-plate forced flow, 2 tube in parallel flow, 3
        /// tube bank. Any other fctype returns 0.
        /// </summary>
        public static double Calchconv3D(int gtype, int fctype, int wtype, double gvel, double atemp, double Tair, double len)
        {
            // The five temperature points shared by all property tables; interpolate holds atemp
            // below 500 or above 2500 at the end entries.
            double[] t = new double[] { 500, 1000, 1500, 2000, 2500 };
            double[] condt = new double[] { 0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };
            double[] visct = new double[] { 0.0287, 0.0539, 0.0895, 0.1324, 0.1640 };
            double[] prt = new double[] { 0.6800, 0.6890, 0.7040, 0.7050, 0.7050 };
            double grnum, reynum, kgas, visc, pr, hconv = 0;
            double grav = 32.2; //ft/sec2

            double[] condtp, visctp, prtp;

            // gtype 0 reuses the default arrays; each other branch builds fresh arrays on every
            // call.
            if (gtype == 0)
            {
                condtp = condt;
                visctp = visct;
                prtp = prt;
            }
            else if (gtype == 1)
            {
                condtp = new double[] { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
                visctp = new double[] { 0.1943, 0.3675, 0.6232, 0.8576, 1.0921 };
                prtp = new double[] { 0.6720, 0.6640, 0.7030, 0.7360, 0.7660 };
            }
            else if (gtype == 2)
            {
                condtp = new double[] { 0.0230, 0.0324, 0.0374, 0.0438, 0.0503 };
                visctp = new double[] { 0.0243, 0.0526, 0.0878, 0.1323, 0.1640 };
                prtp = new double[] { 0.6840, 0.7000, 0.7360, 0.7600, 0.7840 };
            }
            else if (gtype == 3)
            {
                condtp = new double[] { 0.0157, 0.0218, 0.0258, 0.0297, 0.0346 };
                visctp = new double[] { 0.0255, 0.0493, 0.0830, 0.1217, 0.1508 };
                prtp = new double[] { 0.6620, 0.6550, 0.6510, 0.6380, 0.6280 };
            }
            else if (gtype == 4)
            {
                condtp = new double[] { 0.0237, 0.0317, 0.0400, 0.0500, 0.0600 };
                visctp = new double[] { 0.0279, 0.0530, 0.0893, 0.1320, 0.1620 };
                prtp = new double[] { 0.7170, 0.7340, 0.7480, 0.7500, 0.7800 };
            }
            else if (gtype == 5)
            {
                condtp = new double[] { 0.0145, 0.0171, 0.0200, 0.0250, 0.0260 };
                visctp = new double[] { 0.0140, 0.0183, 0.0237, 0.0250, 0.0300 };
                prtp = new double[] { 0.96, 0.95, 0.94, 0.96, 0.97 };
            }
            else
            {
                // Any other gtype leaves zero-filled tables, so kgas, visc and pr all interpolate
                // to 0.
                condtp = new double[5];
                visctp = new double[5];
                prtp = new double[5];
            }

            kgas = interpolate(t, condtp, 5, atemp);
            visc = interpolate(t, visctp, 5, atemp);
            pr = interpolate(t, prtp, 5, atemp);

            //compute Re#
            reynum = 60 * gvel * len / visc;
            // The Reynolds number is 60*gvel*len/visc. Forced flow switches from the laminar to
            // the turbulent plate correlation at 200000, and a value of exactly 200000 goes to the
            // turbulent one.
            if (fctype == 1) //force flow convective coefficient
            {

                if (reynum < 200000)
                {
                    hconv = CALC_HTX_COEFF_L(wtype, kgas, len, pr, reynum);
                }
                else
                {
                    hconv = CALC_HTX_COEFF_T(wtype, kgas, len, pr, reynum);
                }
            }
            else if (fctype == 0) //free flow convective coefficient
            {
                // beta is 1/(atemp + 460), and gravity in ft/s^2 is multiplied by 3600 before it
                // enters the Grashof number.
                double beta = 1 / (atemp + 460);
                double gv = grav * 3600;
                // deltes - Tair equals 2*(atemp - Tair), so the temperature difference in the
                // Grashof number is twice the gap between film and ambient. Example: atemp 800 and
                // Tair 700 give deltes 900 and a difference of 200. With atemp below Tair the
                // Grashof number is negative, and the quarter power in CALC_HTX_COEFF_F then
                // returns NaN.
                double deltes = 2 * atemp - Tair;
                grnum = gv * beta * (deltes - Tair) * System.Math.Pow(len, 3) / System.Math.Pow(visc, 2);
                hconv = CALC_HTX_COEFF_F(wtype, kgas, len, pr, grnum);
            }
            else if (fctype == 2) //tube in parallel flow
            {
                if (reynum < 200000)
                {
                    hconv = CALC_HTX_COEFF_TL(wtype, kgas, len, pr, reynum);
                }
                else
                {
                    hconv = CALC_HTX_COEFF_TT(wtype, kgas, len, pr, reynum);
                }
            }
            else if (fctype == 3) //tube bank flow
            {
                // The tube-bank correlation receives 2.5 times the Reynolds number computed from
                // len.
                hconv = CALC_HTX_COEFF_TB(wtype, kgas, len, pr, 2.5 * reynum);
            }

            return hconv;
        }

        /// <summary>
        /// Same steps as Calchconv3D, but the six tables are picked by gtype 1, 2, 3, 4, 5 and 8.
        /// HeatLossT and HeatLossTF call it for the inside film with their own gtype at velocity
        /// 100, and for the outside film with gtype 1; both calls use len 36.
        /// </summary>
        public static double Calchconv(int gtype, int fctype, int wtype, double gvel, double atemp, double Tair, double len)
        {
            double[] t = new double[] { 500, 1000, 1500, 2000, 2500 };
            double[] condt = new double[] { 0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };
            double[] visct = new double[] { 0.0287, 0.0539, 0.0895, 0.1324, 0.1640 };
            double[] prt = new double[] { 0.6800, 0.6890, 0.7040, 0.7050, 0.7050 };
            double grnum, reynum, kgas, visc, pr, hconv = 0;
            double grav = 32.2; //ft/sec2

            double[] condtp, visctp, prtp;

            if (gtype == 1)
            {
                condtp = condt;
                visctp = visct;
                prtp = prt;
            }
            else if (gtype == 2)
            {
                condtp = new double[] { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
                visctp = new double[] { 0.1943, 0.3675, 0.6232, 0.8576, 1.0921 };
                prtp = new double[] { 0.6720, 0.6640, 0.7030, 0.7360, 0.7660 };
            }
            else if (gtype == 3)
            {
                condtp = new double[] { 0.0230, 0.0324, 0.0374, 0.0438, 0.0503 };
                visctp = new double[] { 0.0243, 0.0526, 0.0878, 0.1323, 0.1640 };
                prtp = new double[] { 0.6840, 0.7000, 0.7360, 0.7600, 0.7840 };
            }
            else if (gtype == 4)
            {
                condtp = new double[] { 0.0157, 0.0218, 0.0258, 0.0297, 0.0346 };
                visctp = new double[] { 0.0255, 0.0493, 0.0830, 0.1217, 0.1508 };
                prtp = new double[] { 0.6620, 0.6550, 0.6510, 0.6380, 0.6280 };
            }
            else if (gtype == 5)
            {
                condtp = new double[] { 0.0237, 0.0317, 0.0400, 0.0500, 0.0600 };
                visctp = new double[] { 0.0279, 0.0530, 0.0893, 0.1320, 0.1620 };
                prtp = new double[] { 0.7170, 0.7340, 0.7480, 0.7500, 0.7800 };
            }
            else if (gtype == 8)
            {
                condtp = new double[] { 0.0145, 0.0171, 0.0200, 0.0250, 0.0260 };
                visctp = new double[] { 0.0140, 0.0183, 0.0237, 0.0250, 0.0300 };
                prtp = new double[] { 0.96, 0.95, 0.94, 0.96, 0.97 };
            }
            else
            {
                // Codes 0, 6 and 7, negative codes and codes above 8 end here and give zero
                // properties.
                condtp = new double[5];
                visctp = new double[5];
                prtp = new double[5];
            }

            kgas = interpolate(t, condtp, 5, atemp);
            visc = interpolate(t, visctp, 5, atemp);
            pr = interpolate(t, prtp, 5, atemp);

            //compute Re#
            reynum = 60 * gvel * len / visc;
            if (fctype == 1) //force flow convective coefficient
            {

                if (reynum < 200000)
                {
                    hconv = CALC_HTX_COEFF_L(wtype, kgas, len, pr, reynum);
                }
                else
                {
                    hconv = CALC_HTX_COEFF_T(wtype, kgas, len, pr, reynum);
                }
            }
            else if (fctype == 0) //free flow convective coefficient
            {
                double beta = 1 / (atemp + 460);
                double gv = grav * 3600;
                double deltes = 2 * atemp - Tair;
                grnum = gv * beta * (deltes - Tair) * System.Math.Pow(len, 3) / System.Math.Pow(visc, 2);
                hconv = CALC_HTX_COEFF_F(wtype, kgas, len, pr, grnum);
            }
            else if (fctype == 2) //tube in parallel flow
            {
                if (reynum < 200000)
                {
                    hconv = CALC_HTX_COEFF_TL(wtype, kgas, len, pr, reynum);
                }
                else
                {
                    hconv = CALC_HTX_COEFF_TT(wtype, kgas, len, pr, reynum);
                }
            }
            else if (fctype == 3) //tube bank flow
            {
                hconv = CALC_HTX_COEFF_TB(wtype, kgas, len, pr, 2.5 * reynum);
            }

            return hconv;

        }

        /// <summary>
        /// Tube-bank form 0.4*(k/D)*Pr^0.6*Re^0.36; Calchconv passes 2.5 times its Reynolds number
        /// here.
        /// </summary>
        public static double CALC_HTX_COEFF_TB(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0;
            hconv = 0.4 * (Cond / Dim) * Math.Pow(PrNum, 0.6) * Math.Pow(ReNum, 0.36);

            return hconv;
        }

        /// <summary>
        /// Laminar plate form 0.664*(k/L)*Re^0.5*Pr^0.333. Example: k 0.03, L 36, Pr 0.7 and Re
        /// 100000 give 0.664*0.000833*0.888*316.2 ≈ 0.155.
        /// </summary>
        public static double CALC_HTX_COEFF_L(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0;
            hconv = 0.664 * (Cond / Dim) * Math.Pow(PrNum, 0.333) * Math.Pow(ReNum, 0.5); //Laminar

            return hconv;
        }

        /// <summary>
        /// The bracket subtracts 9200 from Re^0.8. At Re 200000, Re^0.8 ≈ 17400, so the bracket is
        /// about 8200. With Pr near 1, the laminar factor 0.664*sqrt(200000) ≈ 297 and this factor
        /// 0.036*8200 ≈ 296 nearly meet at the switch point.
        /// </summary>
        public static double CALC_HTX_COEFF_T(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0;
            hconv = 0.036 * (Cond / Dim) * Math.Pow(PrNum, 0.43) * (Math.Pow(ReNum, 0.8) - 9200);

            return hconv;
        }

        /// <summary>
        /// Free-convection form C*(k/L)*(Pr*Gr)^0.25, with C chosen by wtype: 0.59 for 1, 0.54 for
        /// 2 and 0.27 for 3. Any other wtype returns 0, and a negative Pr*Gr gives NaN.
        /// </summary>
        public static double CALC_HTX_COEFF_F(int wtype, double Cond, double Dim, double PrNum, double GrNum)
        {
            double hconv = 0, product;
            product = PrNum * GrNum;

            if (wtype == 1) //vertical
            {
                hconv = 0.59 * (Cond / Dim) * Math.Pow(product, 0.25);
            }
            else if (wtype == 2) //horizontal up
            {
                hconv = 0.54 * (Cond / Dim) * Math.Pow(product, 0.25);
            }
            else if (wtype == 3) //horizontal down
            {
                hconv = 0.27 * (Cond / Dim) * Math.Pow(product, 0.25);
            }

            return hconv;
        }

        /// <summary>
        /// 0.023*(k/D)*Re^0.8*Pr^0.333; Calchconv uses it for fctype 2 below a Reynolds number of
        /// 200000.
        /// </summary>
        public static double CALC_HTX_COEFF_TL(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0;
            hconv = 0.023 * (Cond / Dim) * Math.Pow(PrNum, 0.333) * Math.Pow(ReNum, 0.8); //Laminar

            return hconv;
        }

        /// <summary>
        /// 0.664*(k/D)*Re^0.333*Pr^0.333; Calchconv uses it for fctype 2 at or above a Reynolds
        /// number of 200000.
        /// </summary>
        public static double CALC_HTX_COEFF_TT(int wtype, double Cond, double Dim, double PrNum, double ReNum)
        {
            double hconv = 0;
            hconv = 0.664 * (Cond / Dim) * Math.Pow(PrNum, 0.333) * Math.Pow(ReNum, 0.333);

            return hconv;
        }

        /// <summary>
        /// Linearised radiation coefficient. Because sa^4 - sb^4 = (sa^2 + sb^2)(sa + sb)(sa - sb),
        /// multiplying the result by (gtemp - stemp) gives em*1.714e-9*(sa^4 - sb^4), with both
        /// temperatures shifted by 460. Example: gtemp = stemp = 540 give sa = sb = 1000 and h =
        /// em*1.714e-9*2e6*2000 ≈ 6.86*em.
        /// </summary>
        public static double Calchrad(double em, double gtemp, double stemp)
        {
            double[] tf = new double[2];
            tf[0] = 460;
            tf[1] = 273;

            double[] csbl = new double[2];
            csbl[0] = 1.714e-9;
            csbl[1] = 5.6697e-8;

            double sa = gtemp + tf[0];
            double sb = stemp + tf[0];

            double h_rad = em * csbl[0] * (Math.Pow(sa, 2) + Math.Pow(sb, 2)) * (sa + sb);

            return h_rad;
        }

        /// <summary>
        /// Builds a strip view factor by differencing ViewFactorPl results with aspect ar = a/w
        /// over depth w. In the general branch the factors diskw/rn1 and w/diskw cancel, leaving
        /// x*ViewFactorPl(x) - (x - sw)*ViewFactorPl(x - sw). When x equals sw, or x is 0, a single
        /// unweighted term is returned instead.
        /// </summary>
        public static double ViewFactor(double x, double h, double w, double a, double sw)
        {
            double t1, t2, vf;

            t1 = 0;
            t2 = 0;

            vf = 0;

            double rn1 = w;
            double diskw = a;
            double ar = diskw / w;
            double radw = x;
            double radsw = x - sw;
            double radl = w;

            if (radsw == 0)
            {
                vf = ViewFactorPl(radw, ar, radl);
            }
            else if (radw == 0)
            {
                vf = ViewFactorPl(sw, ar, radl);
            }
            else
            {
                t1 = radw * w / diskw * ThermUtil.ViewFactorPl(radw, ar, radl);
                t2 = radsw * w / diskw * ThermUtil.ViewFactorPl(radsw, ar, radl);
                vf = diskw / rn1 * (t1 - t2);
            }

            return vf;
        }

        /// <summary>
        /// Closed-form view factor between two perpendicular rectangles that share an edge of
        /// length h, with W = a/h and H = b/h. Math.Atan2(1, v) equals atan(1/v) for positive v.
        /// The three logarithm factors are multiplied inside one Math.Log call, and the bracket is
        /// divided by pi*W.
        /// </summary>
        public static double ViewFactorPl(double a, double b, double h)
        {
            double w = a / h;
            double x = b / h;
            double y = Math.Pow(w, 2);
            double z = Math.Pow(x, 2);
            double n = y + z;
            double o = Math.Sqrt(n);
            double p = w * Math.Atan2(1, w);
            double q = x * Math.Atan2(1, x);
            double r = o * Math.Atan2(1, o);

            double yp = (1 + y) * (1 + z) / (1 + n);
            double yc = y * (1 + n) / (n * (1 + y));
            double yg = z * (1 + n) / (n * (1 + z));
            double rn2 = p + q - r + 0.25 * Math.Log(yp * Math.Pow(yc, y) * Math.Pow(yg, z));
            double vf = rn2 / (Math.PI * w);

            return vf;
        }

        /// <summary>
        /// Emission term (dtemp + 460)^4 times 1.713e-9, scaled by the opening area, the fraction
        /// pcto and 1/144. Example: dtemp 1540 gives 2000^4 = 1.6e13 and 1.6e13*1.713e-9 ≈ 27408,
        /// so darea 144 with pcto 1 returns about 27408.
        /// </summary>
        public static double DoorLoss(double dtemp, double darea, double pcto)
        {
            double[] cfv = new double[2];
            cfv[0] = 1.713e-9;
            cfv[1] = 0.1713e-8;

            double tempr = dtemp + 460;
            double kept = 1.0 / 144;

            return darea * pcto * Math.Pow(tempr, 4) * cfv[0] * kept;
        }

        /// <summary>
        /// DoorLoss multiplied by a type-1 view factor. ratwr is darea/144 divided by doorw, and
        /// getViewFactor then looks up ratwr/refth. Example: darea 2880, doorw 10 and refth 2 give
        /// ratwr 2, a lookup at 1, and a view factor of 0.6.
        /// </summary>
        public static double DoorLossNew(double dtemp, double darea, double doorw, double refth, double pcto)
        {
            double[] cfv = new double[2];
            cfv[0] = 1.713e-9;
            cfv[1] = 0.1713e-8;

            double tempr = dtemp + 460;
            double kept = 1.0 / 144;
            double ratwr = darea * kept / doorw;

            return getViewFactor(1, ratwr, refth) * darea * pcto * Math.Pow(tempr, 4) * cfv[0] * kept;
        }

        /// <summary>
        /// Piecewise-linear loss per unit area between two anchors: the low value at or below 1200,
        /// the high value at or above 2400, and a straight line with slope (high - low)/1200 in
        /// between. doortype 1 uses 10000..17000 and doortype 2 uses 50000..100000; any other
        /// doortype leaves both at 0 and returns 0. Example: doortype 1 at 1800 gives 10000 +
        /// 600*5.833 = 13500, then times darea/144.
        /// </summary>
        public static double DoorLossFort(int doortype, double dtemp, double darea)
        {
            double tloss = 0;
            double heatlw = 0, heathi = 0, gradw = 0;
            double kept = 1.0 / 144;

            if (doortype == 1) //rolling sanddoor
            {
                heatlw = 10000;
                heathi = 17000;
                gradw = (heathi - heatlw) / 1200;
            }
            else if (doortype == 2) //all other doors
            {
                heatlw = 50000;
                heathi = 100000;
                gradw = (heathi - heatlw) / 1200;
            }

            if (dtemp <= 1200)
            {
                tloss = heatlw * darea * kept;
            }
            else if (dtemp >= 2400)
            {
                tloss = heathi * darea * kept;
            }
            else
            {
                tloss = (heatlw + (dtemp - 1200) * gradw) * darea * kept;
            }

            return tloss;
        }

        /// <summary>
        /// Same emission term as DoorLoss with no open fraction or view factor: garea*(ftemp +
        /// 460)^4*1.713e-9/144.
        /// </summary>
        public static double GapLoss(double ftemp, double garea)
        {
            double[] cfv = new double[2];
            cfv[0] = 1.713e-9;
            cfv[1] = 0.1713e-8;

            double tempr = ftemp + 460;
            double kept = 1.0 / 144;

            return garea * Math.Pow(tempr, 4) * cfv[0] * kept;
        }

        /// <summary>
        /// Type-1 view factor at slotwid/slotthk, times slotwid, pcto, the emission term and 1/144.
        /// Example: slotwid 2 and slotthk 4 give ratio 0.5, which lies midway between 0.42 and
        /// 0.53, so the view factor is 0.475.
        /// </summary>
        public static double SlotLoss(double ftemp, double slotwid, double slotthk, double pcto)
        {
            double[] cfv = new double[2];
            cfv[0] = 1.713e-9;
            cfv[1] = 0.1713e-8;
            double tempr = ftemp + 460;
            double kept = 1.0 / 144;

            return getViewFactor(1, slotwid, slotthk) * slotwid * pcto * Math.Pow(tempr, 4) * cfv[0] * kept;
        }

        /// <summary>
        /// Differs from SlotLoss only by leaving out the slotwid factor and dividing by 12 instead
        /// of 144, so for equal inputs it equals SlotLoss*12/slotwid.
        /// </summary>
        public static double SlotLossNew(double ftemp, double slotwid, double slotthk, double pcto)
        {
            double[] cfv = new double[2];
            cfv[0] = 1.713e-9;
            cfv[1] = 0.1713e-8;

            double tempr = ftemp + 460;
            double kept = 1.0 / 12;
            return getViewFactor(1, slotwid, slotthk) * pcto * Math.Pow(tempr, 4) * cfv[0] * kept;
        }

        /// <summary>
        /// The radiating area of one roll is its side pi*d*w plus two end discs 2*pi*d^2/4, divided
        /// by rollpitch before the emission term is applied. Example: d 4, w 10 and pitch 8 give
        /// (125.66 + 25.13)/8 ≈ 18.85.
        /// </summary>
        public static double RollLoss(double ftemp, double rolldia, double rollwid, double rollpitch)
        {
            double[] sbl = new double[2];
            sbl[0] = 1.713e-9;
            sbl[1] = 0.1713e-8;

            double tempr = ftemp + 460;
            double kept = 1.0 / 144;

            double rn1 = Math.PI * rolldia * rollwid;
            double ra = 2 * Math.PI * Math.Pow(rolldia, 2) / 4;
            double rn2 = (rn1 + ra) / rollpitch;

            return rn2 * Math.Pow(tempr, 4) * sbl[0] * kept;
        }

        /// <summary>
        /// Uses only the two end discs 2*pi*d^2/4 over rollpitch; the side area is left out.
        /// </summary>
        public static double RollLossEdge(double ftemp, double rolldia, double rollwid, double rollpitch)
        {
            double[] sbl = new double[2];
            sbl[0] = 1.713e-9;
            sbl[1] = 0.1713e-8;

            double tempr = ftemp + 460;
            double kept = 1.0 / 144;

            double ra = 2 * Math.PI * Math.Pow(rolldia, 2) / 4;
            double rn1 = ra / (rollpitch);

            return rn1 * Math.Pow(tempr, 4) * sbl[0] * kept;
        }

        /// <summary>
        /// Side area plus a single end disc, with no division by a pitch.
        /// </summary>
        public static double RollLossEnd(double ftemp, double rolldia, double rollwid)
        {
            double[] sbl = new double[2];
            sbl[0] = 1.713e-9;
            sbl[1] = 0.1713e-8;

            double tempr = ftemp + 460;
            double kept = 1.0 / 144;

            double rn1 = Math.PI * rolldia * rollwid;
            double ra = Math.PI * Math.Pow(rolldia, 2) / 4;
            double rn2 = rn1 + ra;

            return rn2 * Math.Pow(tempr, 4) * sbl[0] * kept;
        }

        /// <summary>
        /// Linear lookup in four curves against the ratio lx/thw on the grid xa from 0 to 6. Type 1
        /// uses xc, 2 uses xe, 3 uses xb and any other type uses xd. Ratios at or below 0 return 0,
        /// and ratios above 6 return the curve's last entry. Example: type 1 at ratio 1.5 gives 0.6
        /// + 0.5*(0.78 - 0.6) = 0.69. A NaN ratio (lx and thw both 0) fails every comparison in
        /// interpolate and returns 0.
        /// </summary>
        public static double getViewFactor(int type, double lx, double thw)
        {
            // Define Values
            double[] xa = new double[] { 0, 0.2, 0.4, 0.6, 0.8, 1, 2, 3, 4, 5, 6 };
            double[] xb = new double[] { 0, 0.35, 0.49, 0.58, 0.64, 0.68, 0.8, 0.85, 0.89, 0.91, 0.95 };
            double[] xc = new double[] { 0, 0.25, 0.42, 0.53, 0.58, 0.6, 0.78, 0.83, 0.88, 0.9, 0.91 };
            double[] xd = new double[] { 0, 0.21, 0.35, 0.45, 0.5, 0.54, 0.66, 0.75, 0.8, 0.82, 0.85 };
            double[] xe = new double[] { 0, 0.19, 0.30, 0.40, 0.48, 0.52, 0.66, 0.75, 0.8, 0.82, 0.85 };
            int nval = 11;

            double ax;

            if(type==1)
            {
                ax = interpolate(xa, xc, nval, lx / thw);
            }
            else if (type == 2)
            {
                ax = interpolate(xa, xe, nval, lx / thw);
            }
            else if (type == 3)
            {
                ax = interpolate(xa, xb, nval, lx / thw);
            }
            else
            {
                ax = interpolate(xa, xd, nval, lx / thw);
            }

           
            return ax;
        }


        /// <summary>
        /// View factor of the given type at lx/thw, times area, (ftemp + 460)^4, 1.713e-9 and
        /// 1/144.
        /// </summary>
        public static double OpenLoss(int type, double ftemp, double thw, double lx, double area)
        {
            double tempr = ftemp + 460, cfv = 1.713e-9;
            double kept = 1.0 / 144;

            return getViewFactor(type, lx, thw) * area * Math.Pow(tempr, 4) * cfv * kept;
        }

        /// <summary>
        /// Sensible heat of a gas flow above 70: gasflow*cp*density*(ftemp - 70), with cp and
        /// density taken by gastype from eight-entry tables. A gastype outside 0..7 throws
        /// IndexOutOfRangeException. Example: gastype 0, gasflow 1000 and ftemp 1070 give
        /// 1000*0.0763*0.2394*1000 ≈ 18266.
        /// </summary>
        public static double GasHeat(double ftemp, int gastype, double gasflow)
        {
            double[] gasden = new double[8] { 0.2394, 3.41, 0.2419, 0.1233, 0.593, 0.523, 0.523, 0.523 };
            double[] gascp = new double[8] { 0.0763, 0.0053, 0.0741, 0.1030, 0.045, 0.044, 0.044, 0.044 };
            double tinit = 70;

            double hg3 = gasflow * gascp[gastype] * gasden[gastype] * (ftemp - tinit);

            return hg3;
        }

        /// <summary>
        /// Same tables and formula as GasHeat, with the starting temperature tinit supplied by the
        /// caller.
        /// </summary>
        public static double GasHeat2(double ftemp, double tinit, int gastype, double gasflow)
        {
            double[] gasden = new double[8] { 0.2394, 3.41, 0.2419, 0.1233, 0.593, 0.523, 0.523, 0.523 };
            double[] gascp = new double[8] { 0.0763, 0.0053, 0.0741, 0.1030, 0.045, 0.044, 0.044, 0.044 };

            double hg3 = gasflow * gascp[gastype] * gasden[gastype] * (ftemp - tinit);

            return hg3;
        }

        /// <summary>
        /// Heats a gas from tgas to ftemp. It uses the mean of the polynomial cp at both
        /// temperatures and the density at 70 from getrhogas. Both helpers know gastype 0..6; any
        /// other code gives cp and density 0, so the result is 0.
        /// </summary>
        public static double GasHeatIT(double ftemp, int gastype, double gasflow, double tgas)
        {
            double cpin, htgas, tinit;

            tinit = 70;

            cpin = getcpgas(gastype, tgas);
            double cpout = getcpgas(gastype, ftemp);
            double rhoinit = getrhogas(gastype, tinit);
            double cpavg = (cpin + cpout) / 2;
            htgas = gasflow * rhoinit * cpavg * (ftemp - tgas);
            return htgas;
        }

        /// <summary>
        /// Converts gtemp to kelvin with (gtemp - 32.2)/1.8 + 273.2, then evaluates a polynomial in
        /// kelvin. gtype 0 has two cubic fits that switch at 610 K. gtypes 1 to 6 share one
        /// sixth-degree fit up to 540 K and the constant 0.1244 above it. Any other gtype returns
        /// 0. Example: 70 becomes 37.8/1.8 + 273.2 = 294.2 K.
        /// </summary>
        public static double getcpgas(int gtype, double gtemp)
        {
            double cpr = 0, tktmp;

            tktmp = (gtemp - 32.2) / 1.8 + 273.2; //change to K

            if (gtype == 0)
            {
                if (tktmp <= 610)
                {
                    cpr = 0.249679 - 0.0000755179 * tktmp + 0.00000016914 * Math.Pow(tktmp, 2) - 0.0000000000646128 * Math.Pow(tktmp, 3);
                }
                else
                {
                    cpr = 0.239498 - 0.0000389538 * tktmp + 0.00000013612 * Math.Pow(tktmp, 2) - 0.000000000064073 * Math.Pow(tktmp, 3);
                }
            }
            else if (gtype == 1)
            {
                if (tktmp <= 540)
                {
                    cpr = 0.16793211 - 0.00078746859 * tktmp + 0.0000059085453 * Math.Pow(tktmp, 2) - 0.000000023063645 * Math.Pow(tktmp, 3) +
                                0.000000000049098865 * Math.Pow(tktmp, 4) - 0.000000000000054010045 * Math.Pow(tktmp, 5) + 0.000000000000000024017249 * Math.Pow(tktmp, 6);
                }
                else
                {
                    cpr = 0.1244;
                }
            }
            else if (gtype == 2)
            {
                if (tktmp <= 540)
                {
                    cpr = 0.16793211 - 0.00078746859 * tktmp + 0.0000059085453 * Math.Pow(tktmp, 2) - 0.000000023063645 * Math.Pow(tktmp, 3) +
                                0.000000000049098865 * Math.Pow(tktmp, 4) - 0.000000000000054010045 * Math.Pow(tktmp, 5) + 0.000000000000000024017249 * Math.Pow(tktmp, 6);
                }
                else
                {
                    cpr = 0.1244;
                }
            }
            else if (gtype == 3)
            {
                if (tktmp <= 540)
                {
                    cpr = 0.16793211 - 0.00078746859 * tktmp + 0.0000059085453 * Math.Pow(tktmp, 2) - 0.000000023063645 * Math.Pow(tktmp, 3) +
                                0.000000000049098865 * Math.Pow(tktmp, 4) - 0.000000000000054010045 * Math.Pow(tktmp, 5) + 0.000000000000000024017249 * Math.Pow(tktmp, 6);
                }
                else
                {
                    cpr = 0.1244;
                }
            }
            else if (gtype == 4)
            {
                if (tktmp <= 540)
                {
                    cpr = 0.16793211 - 0.00078746859 * tktmp + 0.0000059085453 * Math.Pow(tktmp, 2) - 0.000000023063645 * Math.Pow(tktmp, 3) +
                                0.000000000049098865 * Math.Pow(tktmp, 4) - 0.000000000000054010045 * Math.Pow(tktmp, 5) + 0.000000000000000024017249 * Math.Pow(tktmp, 6);
                }
                else
                {
                    cpr = 0.1244;
                }
            }
            else if (gtype == 5)
            {
                if (tktmp <= 540)
                {
                    cpr = 0.16793211 - 0.00078746859 * tktmp + 0.0000059085453 * Math.Pow(tktmp, 2) - 0.000000023063645 * Math.Pow(tktmp, 3) +
                                0.000000000049098865 * Math.Pow(tktmp, 4) - 0.000000000000054010045 * Math.Pow(tktmp, 5) + 0.000000000000000024017249 * Math.Pow(tktmp, 6);
                }
                else
                {
                    cpr = 0.1244;
                }
            }
            else if (gtype == 6)
            {
                if (tktmp <= 540)
                {
                    cpr = 0.16793211 - 0.00078746859 * tktmp + 0.0000059085453 * Math.Pow(tktmp, 2) - 0.000000023063645 * Math.Pow(tktmp, 3) +
                                0.000000000049098865 * Math.Pow(tktmp, 4) - 0.000000000000054010045 * Math.Pow(tktmp, 5) + 0.000000000000000024017249 * Math.Pow(tktmp, 6);
                }
                else
                {
                    cpr = 0.1244;
                }
            }

            return cpr;

        }

        /// <summary>
        /// Uses the same kelvin conversion as getcpgas. gtype 0 uses 352.989/T, and gtypes 1 to 6
        /// share one fit in 1/T and 1/T^2. The value is multiplied by 0.06243, and any other gtype
        /// gives 0. Example: gtype 0 at 70 (294.2 K) gives 352.989/294.2 ≈ 1.1998, times 0.06243 ≈
        /// 0.0749.
        /// </summary>
        public static double getrhogas(int gtype, double gtemp)
        {
            double rhor = 0, gcvr = 0, tinft;
            tinft = (gtemp - 32.2) / 1.8 + 273.2; //change to K
            if (gtype == 0)
            {
                gcvr = 352.989 / tinft;
            }
            else if (gtype == 1)
            {
                gcvr = 0.0089247577 + 477.69695 / tinft + 1820.0618 / Math.Pow(tinft, 2);
            }
            else if (gtype == 2)
            {
                gcvr = 0.0089247577 + 477.69695 / tinft + 1820.0618 / Math.Pow(tinft, 2);
            }
            else if (gtype == 3)
            {
                gcvr = 0.0089247577 + 477.69695 / tinft + 1820.0618 / Math.Pow(tinft, 2);
            }
            else if (gtype == 4)
            {
                gcvr = 0.0089247577 + 477.69695 / tinft + 1820.0618 / Math.Pow(tinft, 2);
            }
            else if (gtype == 5)
            {
                gcvr = 0.0089247577 + 477.69695 / tinft + 1820.0618 / Math.Pow(tinft, 2);
            }
            else if (gtype == 6)
            {
                gcvr = 0.0089247577 + 477.69695 / tinft + 1820.0618 / Math.Pow(tinft, 2);
            }

            rhor = gcvr * 0.06243;
            return rhor;
        }

        /// <summary>
        /// flflow times the specific heat picked by fltype from seven entries (0..6), times the
        /// rise ftempf - ftempi. A falling temperature gives a negative result, and an fltype
        /// outside 0..6 throws IndexOutOfRangeException.
        /// </summary>
        public static double FluidHeatIT(int fltype, double flflow, double ftempi, double ftempf)
        {
            double[] fsh = new double[7] { 0.500, 0.550, 0.600, 0.650, 0.500, 0.500, 0.500 };
            double hg3;

            hg3 = flflow * fsh[fltype] * (ftempf - ftempi);
            return hg3;
        }

        /// <summary>
        /// npiers*pierw*coefficient*(ftemp - itemp), with coefficient 0.25 for piertype 0 and 0.11
        /// for piertype 1. Any other piertype throws IndexOutOfRangeException.
        /// </summary>
        public static double PierHeat(double itemp, double ftemp, double pierw, int npiers, int piertype)
        {

            double[] piercoeff = new double[2];
            piercoeff[0] = 0.25;
            piercoeff[1] = 0.11;
            double hg3 = npiers * pierw * piercoeff[piertype] * (ftemp - itemp);
            return hg3;
        }

       


        /// <summary>
        /// Piecewise-linear lookup over the first ninp points, with xarray ascending. xv at or
        /// below xarray[0] returns yarray[0], and xv above the last point returns the last y, so
        /// nothing is extrapolated. Otherwise the first i with xv &lt;= xarray[i] sets the result,
        /// and ifound stops later segments from overwriting it while the loop runs on. Example: x
        /// {500, 1000}, y {0.0246, 0.0329}, xv 750 give slope 1.66e-5 and offset 250, so the result
        /// is 0.02875. A NaN xv passes no comparison and returns 0.
        /// </summary>
        public static double interpolate(double[] xarray, double[] yarray, int ninp, double xv)
        {
            double yinterp, m, b;
            int ifound;
            double xvalue;

            ifound = 0;
            xvalue = xv;

            yinterp = 0.0;

            if (xvalue <= xarray[0])
            {
                yinterp = yarray[0];
            }
            else if (xvalue > xarray[ninp - 1])
            {
                yinterp = yarray[ninp - 1];
            }
            else
            {
                for (int i = 1; i < ninp; i++)
                {
                    if (xvalue <= xarray[i] && ifound == 0)
                    {
                        m = (yarray[i] - yarray[i - 1]) / (xarray[i] - xarray[i - 1]);
                        b = xvalue - xarray[i - 1];
                        yinterp = yarray[i - 1] + (m * b);
                        ifound = 1;
                    }
                }
            }

            return yinterp;
        }

        /// <summary>
        /// Adjusts the conductivity Cmatl for the gas in the material. chgas is 12 times the air
        /// table at tRef, and cgas is 12 times the chosen gas or blend. The two-step formula with
        /// cGap 0.8 reduces to Cmatl + 0.8^0.33*(cgas - chgas), about Cmatl + 0.929*(cgas - chgas).
        /// So code 1 (air) returns Cmatl, and a code outside 1..11 leaves cgas at 0 and lowers
        /// Cmatl by about 0.929*chgas.
        /// </summary>
        public static double CondLayerSingle(double tRef, double Cmatl, int iGasType)
        {
            double[] t = new double[] { 500, 1000, 1500, 2000, 2500 };
            double[] conair = new double[] { 0.0246, 0.0329, 0.0423, 0.0519, 0.0578 };
            double[] conh2 = new double[] { 0.1688, 0.2219, 0.2681, 0.2999, 0.3803 };
            double[] conn2 = new double[] { 0.023, 0.0324, 0.0374, 0.0438, 0.0503 };
            double[] conar = new double[] { 0.0157, 0.0218, 0.0258, 0.0297, 0.0346 };
            double[] conco = new double[] { 0.0237, 0.0317, 0.0400, 0.0500, 0.0600 };

            double cgas = 0, chgas = 0, kout;
            // These two tables appear only in the blends for codes 6 and 7.
            double[] conco2 = new double[] { 0.0205, 0.0324, 0.0420, 0.0510, 0.0570 };
            double[] conh2o = new double[] { 0.0231, 0.0393, 0.0480, 0.0680, 0.0750 };

            chgas = 12 * interpolate(t, conair, 5, tRef);

            if (iGasType == 1)
            {
                cgas = 12 * interpolate(t, conair, 5, tRef);
            }
            else if (iGasType == 2)
            {
                cgas = 12 * interpolate(t, conh2, 5, tRef);
            }
            else if (iGasType == 3)
            {
                cgas = 12 * interpolate(t, conn2, 5, tRef);
            }
            else if (iGasType == 4)
            {
                cgas = 12 * interpolate(t, conar, 5, tRef);
            }
            else if (iGasType == 5)
            {
                // In every blend the weights add up to 1. Codes 5 to 8 use float literals such as
                // 0.4f, which are widened to double, so their weights carry float rounding; codes
                // 9 to 11 use double weights.
                cgas = 12 * (0.4f * interpolate(t, conh2, 5, tRef) + 0.4f * interpolate(t, conn2, 5, tRef) + 0.2f * interpolate(t, conco, 5, tRef));
            }
            else if (iGasType == 6)
            {
                cgas = 12 * (0.15f * interpolate(t, conh2, 5, tRef) + 0.82f * interpolate(t, conn2, 5, tRef) + 0.03f * interpolate(t, conh2o, 5, tRef));
            }
            else if (iGasType == 7)
            {
                cgas = 12 * (0.04f * interpolate(t, conh2, 5, tRef) + 0.8f * interpolate(t, conn2, 5, tRef) + 0.03f * interpolate(t, conco, 5, tRef) + 0.13f * interpolate(t, conco2, 5, tRef));
            }
            else if (iGasType == 8)
            {
                cgas = 12 * (0.05f * interpolate(t, conh2, 5, tRef) + 0.95f * interpolate(t, conn2, 5, tRef));
            }
            else if (iGasType == 9)
            {
                cgas = 12 * (0.25 * interpolate(t, conh2, 5, tRef) + 0.75 * interpolate(t, conn2, 5, tRef));
            }
            else if (iGasType == 10)
            {
                cgas = 12 * (0.5 * interpolate(t, conh2, 5, tRef) + 0.5 * interpolate(t, conn2, 5, tRef));
            }
            else if (iGasType == 11)
            {
                cgas = 12 * (0.75 * interpolate(t, conh2, 5, tRef) + 0.25 * interpolate(t, conn2, 5, tRef));
            }

            //coblos=0.8
            double cGap = 0.8;
            double call = (Cmatl - chgas * Math.Pow(cGap, 0.33)) / (1 - Math.Pow(cGap, 0.67));
            kout = call * (1 - Math.Pow(cGap, 0.67)) + cgas * Math.Pow(cGap, 0.33);

            return kout;
        }

       
        /// <summary>
        /// Steady one-dimensional conduction through numl layers between th and tc. The wall is
        /// planar for any shtype but 1, and cylindrical from inner radius sr for shtype 1. Five
        /// passes each compute film coefficients, node conductivities and resistances from the
        /// current temperatures, then recompute the temperatures from the new flux. A final pass
        /// adds up stored heat node by node. hloss and hstore return the flux and stored heat
        /// scaled by rArea/144, and the returned array holds the numl+1 layer-boundary
        /// temperatures.
        /// </summary>
        public static double[] HeatLossT(int numl, double rArea, double sr, double[] thl, double[,] kl, double[] cpl, double[] rhol, double th, double tc, double delx, double avel, double emiss, int fctype, int shtype, int gtype, int wtype, int condcalc, out double hloss, out double hstore)
        {
            int nl, ni;
            int ncont, nloop, ir;
            double[] xl, xlp1, k;
            double[,] klv;
            int lt, lctr;
            double hc, hr, ht, hr2, ht2, hc2, htp;
            double digt, ttot, avloss, dt;
            double[] xt, thp, thpa, tpt, h, h1;
            int[] nta;
            int noloop = 5;
            int nlctr, nlctrp1;
            double rt1, rt2;

            ncont = 0;

            nta = new int[numl];
            // Node counts use Math.Round, which rounds halves to even: thickness 2.5 with delx 1
            // gives 2 nodes and 3.5 gives 4. kl needs a column, and cpl and rhol an entry, for
            // every layer.
            for (nl = 0; nl < numl; nl++)
            {
                nta[nl] = (int)Math.Round(thl[nl] / delx);
            }

            for (nl = 0; nl < numl; nl++)
            {
                ncont = ncont + nta[nl];
            }

            // t holds ncont+1 node-boundary temperatures, with t[0] at the inner surface and
            // t[ncont] at the outer.
            double[] t = new double[ncont + 1];
            h = new double[numl + 1];

            // The starting guess uses even steps of (th - tc)/(ncont + 3). Example: th 2000, tc
            // 100 and ncont 7 give a step of 190, t[0] = 1810 and t[7] = 480.
            double gr = (th - tc) / (ncont + 3);

            //calculate temp profile at points using linear interplation as starting point
            for (ir = 0; ir < ncont + 1; ir++)
            {
                t[ir] = th - (gr * (ir + 1));
            }

            //calculate inner and outer temperature
            double thn = th - gr;
            double tcn = tc + gr;

            digt = 0;
            // The number of passes is fixed at 5 with no convergence test. The surface guesses thn
            // and tcn start one step inside th and tc, and each pass replaces them with t[0] and
            // t[ncont].
            for (nloop = 0; nloop < noloop; nloop++)
            {
                // Each side's radiation coefficient is linearised between its boundary temperature
                // and its surface temperature: th against thn inside, tcn against tc outside.
                hr = Calchrad(emiss, tcn, tc); //outside surface
                hr2 = Calchrad(emiss, th, thn); //inside surface
                ht = Avg(t[0], th);
                ht2 = Avg(t[ncont], tc);

                // Both films use length 36 and the mean of surface and boundary temperature. The
                // inside film is forced flow at velocity 100 with the caller's gas code; the
                // outside film uses gas code 1 with the caller's fctype and velocity avel.
                hc = Calchconv(gtype, 1, wtype, 100, ht, th, 36);
                hc2 = Calchconv(1, fctype, wtype, avel, ht2, tc, 36);

                //calcuate avg temperature for kcalc call for each layer
                xl = new double[ncont];
                // xl[ni] is the mean temperature of node ni, where its conductivity is evaluated.
                for (ni = 0; ni < ncont; ni++)
                {
                    xl[ni] = Avg(t[ni], t[ni + 1]);
                }

                //calc k value for each node
                klv = new double[ncont, 6];
                k = new double[6];
                lctr = 0;

                // Only column 0 of klv is written and read; it holds each node's thermal
                // resistance. lctr is the index of the layer's first node, the sum of node counts
                // of the earlier layers, and k takes the layer's six conductivity inputs from
                // column nl of kl.
                if (shtype == 1)
                {
                    xlp1 = new double[ncont];
                    double rltp = 0;

                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + nta[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < nta[nl]; ni++)
                        {
                            // A cylindrical node's resistance per unit length is
                            // 12*ln(r_out/r_in)/(2*pi*k), with radii growing from sr by delx per
                            // node; rltp ends at the outermost radius. Example: sr 12 and delx 1
                            // give 12*ln(13/12)/(2*pi*k) ≈ 0.1529/k.
                            if (nl == 0 && ni == 0)
                            {
                                xlp1[lctr + ni] = sr + delx;
                                klv[lctr + ni, 0] = 12 * Math.Log(xlp1[lctr + ni] / sr) / (2 * Math.PI * kcalc(xl[lctr + ni], k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                            else
                            {
                                xlp1[lctr + ni] = xlp1[lctr + ni - 1] + delx;
                                klv[lctr + ni, 0] = 12 * Math.Log(xlp1[lctr + ni] / xlp1[lctr + ni - 1]) / (2 * Math.PI * kcalc(xl[lctr + ni], k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                        }
                    }

                    // The cylinder's film resistances use radius sr inside and rltp outside, with
                    // the same 12/(2*pi) factor as the node terms.
                    rt1 = 12 / (2 * Math.PI * (hc + hr2) * sr);
                    rt2 = 12 / (2 * Math.PI * (hc2 + hr) * rltp);
                }
                else
                {
                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + nta[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < nta[nl]; ni++)
                        {
                            // A planar node's resistance is delx/k.
                            klv[lctr + ni, 0] = delx / kcalc(xl[lctr + ni], k, gtype, condcalc);
                        }
                    }

                    // Each film puts convection and radiation in parallel, so its resistance is
                    // 1/(h_conv + h_rad).
                    rt1 = 1 / (hc + hr2);
                    rt2 = 1 / (hc2 + hr);
                }

                double klsum = 0;
                for (ni = 0; ni < ncont; ni++)
                {
                    klsum += klv[ni, 0];
                }
                // All resistances are in series, so digt = (th - tc)/(their sum) is the flux
                // through every node.
                klsum = klsum + rt1 + rt2;

                dt = th - tc;
                digt = dt / klsum;

                //compute temperatures
                for (ni = 0; ni < ncont + 1; ni++)
                {
                    // Temperatures are marched from th by subtracting flux times each resistance
                    // in turn, so t[ncont] ends equal to tc + digt*rt2.
                    if (ni == 0)
                    {
                        t[ni] = th - (digt * rt1);
                    }
                    else
                    {
                        t[ni] = t[ni - 1] - (digt * klv[ni - 1, 0]); //temperatures in F
                    }
                }

                thn = t[0]; //inside surface
                tcn = t[ncont]; //outside surface

            }

            //take avg temp in a layer and calc heat stored

            xt = new double[numl];
            double[] tlp = new double[numl];
            thpa = new double[numl];
            tpt = new double[numl];

            avloss = 0;
            h1 = new double[ncont];
            thp = new double[ncont];
            nlctr = 0;
            nlctrp1 = 0;

            // nlctr and nlctrp1 bracket the nodes of layer nl, and t[nlctrp1] is the boundary it
            // shares with the next layer.
            for (nl = 0; nl < numl; nl++)
            {
                if (nl == 0)
                {
                    nlctr = 0;
                    nlctrp1 = nta[nl];
                }
                else
                {
                    nlctr = nlctr + nta[nl - 1];
                    nlctrp1 = nlctrp1 + nta[nl];
                }

                xt[nl] = 0;
                ttot = 0;

                for (ni = nlctr; ni < nlctrp1; ni++)
                {
                    xt[nl] = xt[nl] + t[ni];
                    h1[ni] = Avg(t[ni], t[ni + 1]);

                    // calc heat stored in wall
                    if (shtype == 1) //cylinderical
                    {
                        // Shell radii restart from sr and grow by delx per node, matching xlp1
                        // above; ni 0 is the first node of the whole wall.
                        if (ni == 0)
                        {
                            thp[ni] = sr + delx;
                            htp = HeatStoreR(cpl[nl], rhol[nl], h1[ni], sr, thp[ni]);
                        }
                        else
                        {
                            thp[ni] = thp[ni - 1] + delx;
                            htp = HeatStoreR(cpl[nl], rhol[nl], h1[ni], thp[ni - 1], thp[ni]);
                        }
                    }
                    else //non-cylinderical
                    {
                        // Planar storage is measured above 70 at each node's mean temperature.
                        htp = HeatStore(cpl[nl], rhol[nl], h1[ni], delx);
                    }

                    ttot = ttot + htp;

                }

                avloss = avloss + ttot;

                // The layer average uses each node's start temperature only. A layer that rounded
                // to zero nodes gives 0/0, which is NaN.
                tpt[nl] = xt[nl] / nta[nl]; // avg temp of layer
                thpa[nl] = t[nlctr]; //left hand side temp of layer
                tlp[nl] = t[nlctrp1];

                // h[nl] is the temperature on the inner side of layer nl.
                h[nl] = thpa[nl];
            }

            h[numl] = tlp[numl - 1]; // right hand temperature of last layer

            // Cylindrical results are multiplied by 12/(2*pi*sr). Example: with sr 12 the factor
            // is 1/(2*pi), about 0.159.
            if (shtype == 1)
            {
                hloss = 12 * (digt * rArea / 144) / (2 * Math.PI * sr); //hloss in BTU/hr-ft2
                hstore = 12 * (avloss * rArea / 144) / (2 * Math.PI * sr);
            }
            else
            {
                hloss = digt * rArea / 144;
                hstore = avloss * rArea / 144;
            }

            return h;
        }

        /// <summary>
        /// Runs the same five-pass iteration as HeatLossT, with the same film, node and resistance
        /// rules, but without the storage pass. It returns all ncont+1 node temperatures, with t[0]
        /// at the inner surface. With matching delx and layer thicknesses, this array has the
        /// length CalcTransProf reads from jfTemp.
        /// </summary>
        public static double[] HeatLossTF(int numl, double rArea, double sr, double[] thl, double[,] kl, double[] cpl, double[] rhol, double th, double tc, double delx, double avel, double emiss, int fctype, int shtype, int gtype, int wtype, int condcalc)
        {
            int nl, ni;
            int ncont, nloop, ir;
            double[] xl, xlp1, k;
            double[,] klv;
            int lt, lctr;
            double hc, hr, ht, hr2, ht2, hc2;
            double digt, dt;
            int[] nta;
            double rt1, rt2;

            ncont = 0;

            nta = new int[numl];
            for (nl = 0; nl < numl; nl++)
            {
                nta[nl] = (int)Math.Round(thl[nl] / delx);
            }

            for (nl = 0; nl < numl; nl++)
            {
                ncont = ncont + nta[nl];
            }

            double[] t = new double[ncont + 1];

            double gr = (th - tc) / (ncont + 3);

            //calculate temp profile at points using linear interplation as starting point
            for (ir = 0; ir < ncont + 1; ir++)
            {
                t[ir] = th - (gr * (ir + 1));
            }

            //calculate inner and outer temperature
            double thn = th - gr;
            double tcn = tc + gr;

            int noloop = 5;
            for (nloop = 0; nloop < noloop; nloop++)
            {
                hr = Calchrad(emiss, tcn, tc); //outside surface
                hr2 = Calchrad(emiss, th, thn); //inside surface
                ht = Avg(t[0], th);
                ht2 = Avg(t[ncont], tc);

                hc = Calchconv(gtype, 1, wtype, 100, ht, th, 36);
                hc2 = Calchconv(1, fctype, wtype, avel, ht2, tc, 36);

                //calcuate avg temperature for kcalc call for each layer
                xl = new double[ncont];
                for (ni = 0; ni < ncont; ni++)
                {
                    xl[ni] = Avg(t[ni], t[ni + 1]);
                }

                //calc k value for each node
                klv = new double[ncont, 6];
                k = new double[6];
                lctr = 0;

                if (shtype == 1)
                {
                    xlp1 = new double[ncont];
                    double rltp = 0;

                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + nta[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < nta[nl]; ni++)
                        {
                            if (nl == 0 && ni == 0)
                            {
                                xlp1[lctr + ni] = sr + delx;
                                klv[lctr + ni, 0] = 12 * Math.Log(xlp1[lctr + ni] / sr) / (2 * Math.PI * kcalc(xl[lctr + ni], k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                            else
                            {
                                xlp1[lctr + ni] = xlp1[lctr + ni - 1] + delx;
                                klv[lctr + ni, 0] = 12 * Math.Log(xlp1[lctr + ni] / xlp1[lctr + ni - 1]) / (2 * Math.PI * kcalc(xl[lctr + ni], k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                        }
                    }

                    rt1 = 12 / (2 * Math.PI * (hc + hr2) * sr);
                    rt2 = 12 / (2 * Math.PI * (hc2 + hr) * rltp);
                }
                else
                {
                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + nta[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < nta[nl]; ni++)
                        {
                            klv[lctr + ni, 0] = delx / kcalc(xl[lctr + ni], k, gtype, condcalc);
                        }
                    }

                    rt1 = 1 / (hc + hr2);
                    rt2 = 1 / (hc2 + hr);
                }

                double klsum = 0;
                for (ni = 0; ni < ncont; ni++)
                {
                    klsum += klv[ni, 0];
                }
                klsum = klsum + rt1 + rt2;

                dt = th - tc;
                digt = dt / klsum;

                //compute temperatures
                for (ni = 0; ni < ncont + 1; ni++)
                {
                    if (ni == 0)
                    {
                        t[ni] = th - (digt * rt1);
                    }
                    else
                    {
                        t[ni] = t[ni - 1] - (digt * klv[ni - 1, 0]); //temperatures in F
                    }
                }

                thn = t[0]; //inside surface
                tcn = t[ncont]; //outside surface

            }



            // t holds the temperatures marched in the fifth pass.
            return t;
        }

        /// <summary>
        /// Transient conduction from a starting profile. Per-node conductivity, cp and density come
        /// from each node's layer and are re-evaluated at the current temperatures before each of
        /// 60 unit steps. They are passed with boundary temperatures tTemp and tc to
        /// SStransHC2.calctemp for shtype 1 (with srad), or to SStransHC1.calctemp otherwise. The
        /// profile from the last step is returned.
        /// </summary>
        public static double[] CalcTransProf(double srad, int nlayer, double delx, double[] lthk, double[] jfTemp, double[,] kthk, double[] cpthk, double[] rhothk, int ntT, double tTemp, int shtype, int gtype, int fctype, int wtype, double hpercent, double avel, double emiss, double tc)
        {
            int[] nfa, nlathk, nlathk2, nfthk, nfthk2;
            double[] strt, stpt, cpthkcont, rhothkcont;
            double[,] tprof;
            double[] tsave;
            double[] tpt, kth;
            int nl, ni, ir;
            int sn, tnmat = 6, j = 0, sto = 2, nt;
            double ts = 1;
            double tsto = 60, th, th1, tc1;
            double tempsc = delx;

            nlathk = new int[nlayer];
            nlathk2 = new int[nlayer];
            nfa = new int[nlayer];
            nfthk = new int[nlayer];
            nfthk2 = new int[nlayer];
            int ncont = 0;
            strt = new double[nlayer];
            stpt = new double[nlayer];

            // strt and stpt are each layer's start and end positions, as running sums of
            // thickness. Example: thicknesses 2 and 3 give 0..2 and 2..5.
            for (nl = 0; nl < nlayer; nl++)
            {
                if (nl == 0)
                {
                    strt[nl] = 0;
                }
                else
                {
                    strt[nl] = strt[nl - 1] + lthk[nl - 1];
                }

                stpt[nl] = strt[nl] + lthk[nl];
            }

            for (nl = 0; nl < nlayer; nl++)
            {
                nfa[nl] = (int)Math.Round(lthk[nl] / delx);
            }

            for (nl = 0; nl < nlayer; nl++)
            {
                ncont = ncont + nfa[nl];
            }

            // nlathk repeats the rounded node counts, so j ends equal to ncont. nlathk2 is the
            // running total, one past each layer's last node.
            for (nl = 0; nl < nlayer; nl++)
            {
                if (nl == nlayer - 1)
                {
                    nlathk[nl] = (int)Math.Round(lthk[nl] / tempsc);
                }
                else
                {
                    nlathk[nl] = (int)Math.Round(lthk[nl] / tempsc);
                }

                j += nlathk[nl];
                nlathk2[nl] = j;

                if (nl == 0)
                {
                    nfthk[nl] = 0;
                    nfthk2[nl] = nlathk2[nl];
                }
                else
                {
                    nfthk[nl] = nlathk2[nl - 1];
                    nfthk2[nl] = nlathk2[nl];
                }
            }

            // From here th holds the node spacing delx for the step solver; the hot boundary
            // temperature travels as th1.
            th = tempsc;

            int[] laynum;
            laynum = new int[j];
            int lay = 0;

            // laynum maps each node to its layer; the layer index goes up by one when ni reaches
            // the current layer's running end. Example: node counts 2 and 3 give 0, 0, 1, 1, 1.
            for (ni = 0; ni < j; ni++)
            {
                if (ni < nlathk2[lay])
                {
                    laynum[ni] = lay;
                }
                else
                {
                    lay++;
                    laynum[ni] = lay;
                }
            }

            tpt = new double[ncont + 1];
            double[] tpt2 = new double[ncont + 1];
            tprof = new double[(int)tsto + 1, ncont + 1];
            tsave = new double[(int)tsto + 1];

            double[] kfa = new double[ncont + 1];
            double[] cpfa = new double[ncont + 1];
            double[] rhofa = new double[ncont + 1];
            kth = new double[ncont + 1];
            cpthkcont = new double[ncont + 1];
            rhothkcont = new double[ncont + 1];
            double[] cpu = new double[tnmat];

            // ts is 1, so the start profile is the first ncont+1 entries of jfTemp, which must
            // hold at least that many.
            for (ir = 0; ir < ncont + 1; ir++)
            {
                tpt[ir] = jfTemp[(int)ts * ir];
            }

            // kth, cpthkcont and rhothkcont are indexed by node, while kfa, cpfa and rhofa hold
            // the same values shifted up by one, leaving index 0 at 0. kcalc runs in mode 2, so
            // each layer's six kthk entries are conductivities at the reference temperatures 100
            // to 2500.
            for (nl = 0; nl < ncont; nl++)
            {
                for (sn = 0; sn < tnmat; sn++)
                {
                    cpu[sn] = kthk[sn, laynum[nl]];
                }

                cpthkcont[nl] = cpthk[laynum[nl]];
                rhothkcont[nl] = rhothk[laynum[nl]];
                kth[nl] = kcalc(tpt[nl], cpu, gtype, 2);

                cpfa[nl + 1] = cpthk[laynum[nl]];
                rhofa[nl + 1] = rhothk[laynum[nl]];
                kfa[nl + 1] = kcalc(tpt[nl], cpu, gtype, 2);
            }

            // tsto 60 divided by ts 1 gives 60 steps.
            int nsteps = (int)Math.Round(tsto / ts);
            tsave[0] = tTemp;
            for (ir = 0; ir < ncont + 1; ir++)
            {
                tprof[0, ir] = tpt[ir];
            }

            for (nt = 1; nt <= nsteps; nt++)
            {
                // From step 2 on, Array.Copy puts the previous result into tpt's own array, so tpt
                // stays a separate array from the one the step solver returned.
                if (nt > 1)
                {
                    Array.Copy(tpt2, tpt, ncont + 1);
                }

                // Properties are refreshed from the current temperatures every step, so
                // conductivity follows the changing profile.
                for (nl = 0; nl < ncont; nl++)
                {
                    for (sn = 0; sn < tnmat; sn++)
                    {
                        cpu[sn] = kthk[sn, laynum[nl]];
                    }

                    cpthkcont[nl] = cpthk[laynum[nl]];
                    rhothkcont[nl] = rhothk[laynum[nl]];
                    kth[nl] = kcalc(tpt[nl], cpu, gtype, 2);

                    cpfa[nl + 1] = cpthk[laynum[nl]];
                    rhofa[nl + 1] = rhothk[laynum[nl]];
                    kfa[nl + 1] = kcalc(tpt[nl], cpu, gtype, 2);
                }

                th1 = tTemp;
                tc1 = tc;

                // sto 2, ts 1, ncont+1 points and the two trailing 1.0 arguments are the same on
                // every step.
                if (shtype == 1)
                {
                    tpt2 = SStransHC2.calctemp(srad, kfa, cpfa, rhofa, kth, cpthkcont, rhothkcont, tpt, sto, ts, th, th1, tc1, ncont + 1, avel, emiss, fctype, shtype, gtype, wtype, 1.0, 1.0);
                }
                else
                {
                    tpt2 = SStransHC1.calctemp(kfa, cpfa, rhofa, kth, cpthkcont, rhothkcont, tpt, sto, ts, th, th1, tc1, ncont + 1, avel, emiss, fctype, shtype, gtype, wtype, 1.0, 1.0);
                }
            }

            return tpt2;
        }

        /// <summary>
        /// Steady flux through the layers with fixed film coefficients and no radiation; every node
        /// conductivity is evaluated at tc. For the cylinder, coefficient 250 is applied at radius
        /// sr and 15 at the outermost radius. For a planar wall the films add 1/250 + 1/15 ≈
        /// 0.0707. No value read in the loop is written by an earlier pass, so the result equals
        /// that of one pass. The flux is scaled by rArea/144, and for shtype 1 also by
        /// 12/(2*pi*sr).
        /// </summary>
        public static double HeatLossPipe(int numl, double rArea, double sr, double[] thl, double[,] kl, double[] cpl, double[] rhol, double th, double tc, double delx, double avel, double emiss, int fctype, int shtype, int gtype, int wtype, int condcalc)
        {
            int nl, ni;
            int ncont, nloop;
            double[] xlp1, k, klv;
            int lt, lctr;
            double hc, hr, hr2, hc2;
            double digt = 0;
            int[] nta;
            int noloop = 5;
            double rt1, rt2;

            ncont = 0;

            nta = new int[numl];
            for (nl = 0; nl < numl; nl++)
            {
                nta[nl] = (int)Math.Round(thl[nl] / delx);
            }

            for (nl = 0; nl < numl; nl++)
            {
                ncont = ncont + nta[nl];
            }

            for (nloop = 0; nloop < noloop; nloop++)
            {
                hr2 = 0;
                hr = 0;
                hc2 = 250;
                hc = 15;

                klv = new double[ncont];
                k = new double[6];
                lctr = 0;

                if (shtype == 1)
                {
                    xlp1 = new double[ncont];
                    double rltp = 0;

                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + nta[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < nta[nl]; ni++)
                        {
                            if (nl == 0 && ni == 0)
                            {
                                xlp1[lctr + ni] = sr + delx;
                                // The node resistance formulas are those of HeatLossT, except that
                                // conductivity is taken at tc.
                                klv[lctr + ni] = 12 * Math.Log(xlp1[lctr + ni] / sr) / (2 * Math.PI * kcalc(tc, k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                            else
                            {
                                xlp1[lctr + ni] = xlp1[lctr + ni - 1] + delx;
                                klv[lctr + ni] = 12 * Math.Log(xlp1[lctr + ni] / xlp1[lctr + ni - 1]) / (2 * Math.PI * kcalc(tc, k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                        }
                    }

                    rt2 = 12 / (2 * Math.PI * (hc2 + hr2) * sr);
                    rt1 = 12 / (2 * Math.PI * (hc + hr) * rltp);
                }
                else
                {
                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + nta[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < nta[nl]; ni++)
                        {
                            klv[lctr + ni] = delx / kcalc(tc, k, gtype, condcalc);
                        }
                    }

                    rt2 = 1 / (hc2 + hr2);
                    rt1 = 1 / (hc + hr);
                }

                double klsum = 0;
                for (ni = 0; ni < ncont; ni++)
                {
                    klsum += klv[ni];
                }

                klsum = klsum + rt1 + rt2;
                double dt = th - tc;
                digt = dt / klsum;
            }

            double hloss;

            if (shtype == 1)
            {
                hloss = 12 * (digt * rArea / 144) / (2 * Math.PI * sr); //hloss in BTU/hr-ft2
            }
            else
            {
                hloss = digt * rArea / 144;
            }

            return hloss;
        }

        /// <summary>
        /// A variant of HeatLossT. Node counts per layer come straight from numfl rather than
        /// thickness/delx, and the inside radiation term uses vft where an emissivity goes. Films
        /// come from Calchconv3D: inside with gas code gzn at velocity vlt, outside with code 0 at
        /// avel. It returns the node temperatures t. hloss and hstore are the raw flux and stored
        /// heat, converted by 12/(2*pi*sr) for shtype 1 but not multiplied by rArea/144.
        /// </summary>
        public static double[] HeatLossHL3D(int numl, int[] numfl, double rArea, double sr, double[] thl, double[,] kl, double[] cpl, double[] rhol, double th, double tc, double delx, double avel, double vft, double vlt, int gzn, double emiss, int fctype, int shtype, int gtype, int wtype, int condcalc, out double hloss, out double hstore)
        {
            int nl, ni;
            int ncont, nloop, ir;
            double[] xl, xlp1, k, klv;
            int lt, lctr;
            double hc, hr, ht, hr2, ht2, hc2, htp;
            double digt, ttot, avloss, dt;
            double[] t, xt, thpa, tpt, h, h1;
            int noloop = 5;
            int nlctr, nlctrp1;
            double rt1, rt2;

            ncont = 0;

            for (nl = 0; nl < numl; nl++)
            {
                ncont = ncont + numfl[nl];
            }

            t = new double[ncont + 1];
            h = new double[numl + 1];
            // xlp1 is allocated once, outside the loop, so the storage pass can reuse the node
            // radii from the last pass.
            xlp1 = new double[ncont];

            double gr = (th - tc) / (ncont + 3);

            //calculate temp profile at points using linear interplation as starting point
            for (ir = 0; ir < ncont + 1; ir++)
            {
                t[ir] = th - (gr * (ir + 1));
            }

            //calculate inner and outer temperature
            double thn = th - gr;
            double tcn = tc + gr;

            digt = 0;
            for (nloop = 0; nloop < noloop; nloop++)
            {
                hr = Calchrad(emiss, tcn, tc); // outside surface
                hr2 = Calchrad(vft, th, thn);  // inside surface
                ht = Avg(t[0], th);
                ht2 = Avg(t[ncont], tc);

                // Calchconv3D codes start at 0, so code 0 for the outside film selects the table
                // that code 1 selects in Calchconv.
                hc = Calchconv3D(gzn, 1, wtype, vlt, ht, th, 36);
                hc2 = Calchconv3D(0, fctype, wtype, avel, ht2, tc, 36);

                //calcuate avg temperature for kcalc call for each layer
                xl = new double[ncont];
                for (ni = 0; ni < ncont; ni++)
                {
                    xl[ni] = Avg(t[ni], t[ni + 1]);
                }

                //calc k value for each node
                klv = new double[ncont];
                k = new double[6];
                lctr = 0;

                if (shtype == 1)
                {
                    double rltp = 0;

                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + numfl[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < numfl[nl]; ni++)
                        {
                            if (nl == 0 && ni == 0)
                            {
                                xlp1[lctr + ni] = sr + delx;
                                klv[lctr + ni] = 12 * Math.Log(xlp1[lctr + ni] / sr) / (2 * Math.PI * kcalc(xl[lctr + ni], k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                            else
                            {
                                xlp1[lctr + ni] = xlp1[lctr + ni - 1] + delx;
                                klv[lctr + ni] = 12 * Math.Log(xlp1[lctr + ni] / xlp1[lctr + ni - 1]) / (2 * Math.PI * kcalc(xl[lctr + ni], k, gtype, condcalc));
                                rltp = xlp1[lctr + ni];
                            }
                        }
                    }

                    rt1 = 12 / (2 * Math.PI * (hc + hr2) * sr);
                    rt2 = 12 / (2 * Math.PI * (hc2 + hr) * rltp);
                }
                else
                {
                    for (nl = 0; nl < numl; nl++)
                    {
                        if (nl == 0) lctr = 0;
                        else lctr = lctr + numfl[nl - 1];

                        for (lt = 0; lt < 6; lt++)
                        {
                            k[lt] = kl[lt, nl];
                        }

                        for (ni = 0; ni < numfl[nl]; ni++)
                        {
                            klv[lctr + ni] = delx / kcalc(xl[lctr + ni], k, gtype, condcalc);
                        }
                    }

                    rt1 = 1 / (hc + hr2);
                    rt2 = 1 / (hc2 + hr);
                }

                double klsum = 0;
                for (ni = 0; ni < ncont; ni++)
                {
                    klsum += klv[ni];
                }
                klsum = klsum + rt1 + rt2;

                dt = th - tc;
                digt = dt / klsum;

                //compute temperatures
                for (ni = 0; ni < ncont + 1; ni++)
                {
                    if (ni == 0)
                    {
                        t[ni] = th - (digt * rt1);
                    }
                    else
                    {
                        t[ni] = t[ni - 1] - (digt * klv[ni - 1]); //temperatures in F
                    }
                }

                thn = t[0]; //inside surface
                tcn = t[ncont]; //outside surface
            }

            //take avg temp in a layer and calc heat stored

            xt = new double[numl];
            double[] tlp = new double[numl];
            thpa = new double[numl];
            tpt = new double[numl];

            avloss = 0;
            h1 = new double[ncont];
            nlctr = 0;
            nlctrp1 = 0;

            for (nl = 0; nl < numl; nl++)
            {
                if (nl == 0)
                {
                    nlctr = 0;
                    nlctrp1 = numfl[nl];
                }
                else
                {
                    nlctr = nlctr + numfl[nl - 1];
                    nlctrp1 = nlctrp1 + numfl[nl];
                }

                xt[nl] = 0;
                ttot = 0;

                for (ni = nlctr; ni < nlctrp1; ni++)
                {
                    xt[nl] = xt[nl] + t[ni];
                    h1[ni] = Avg(t[ni], t[ni + 1]);

                    // calc heat stored in wall
                    if (shtype == 1) //cylinderical
                    {
                        // Cylindrical storage reads the radii in xlp1 left by the final pass. For
                        // a planar wall xlp1 stays all 0 and this branch is not taken.
                        if (ni == 0)
                        {
                            htp = HeatStoreR(cpl[nl], rhol[nl], h1[ni], sr, xlp1[ni]);
                        }
                        else
                        {
                            htp = HeatStoreR(cpl[nl], rhol[nl], h1[ni], xlp1[ni - 1], xlp1[ni]);
                        }
                    }
                    else //non-cylinderical
                    {
                        htp = HeatStore(cpl[nl], rhol[nl], h1[ni], delx);
                    }

                    ttot = ttot + htp;
                }

                avloss = avloss + ttot;
                tpt[nl] = xt[nl] / numfl[nl]; // avg temp of layer
                thpa[nl] = t[nlctr]; //left hand side temp of layer
                tlp[nl] = t[nlctrp1];

                h[nl] = thpa[nl];
            }

            h[numl] = tlp[numl - 1]; // right hand temperature of last layer

            if (shtype == 1)
            {
                hloss = 12 * digt / (2 * Math.PI * sr);
                hstore = 12 * avloss / (2 * Math.PI * sr);
            }
            else
            {
                hloss = digt;
                hstore = avloss;
            }

            return t;
        }

        /// <summary>
        /// Interpolates kcond over the first condval points of ktmp at each of the first refpt
        /// temperatures in temppt, which must hold at least refpt entries.
        /// </summary>
        public static double[] getk(double[] temppt, int refpt, int condval, double[] ktmp, double[] kcond)
        {
            double[] kbase = new double[refpt];

            for (int i = 0; i < refpt; i++)
            {
                kbase[i] = interpolate(ktmp, kcond, condval, temppt[i]);
            }

            return kbase;
        }
    }
}
