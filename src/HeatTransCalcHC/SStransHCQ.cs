/*
 * Computes quantities for a node column outside the time stepping: the heat stored relative to an
 * ambient temperature, using the same half-cell capacities as SStransHC1.calctemp, and the heat
 * flux between a surface and its surroundings from radiation plus convection. Nothing is kept
 * between calls.
 */
namespace HeatTransCalcHC
{
    public class SStransHCQ
    {
        /// <summary>
        /// Sums each node's capacity times its excess over tamb, then scales the total by 144.
        /// Nodes below tamb subtract, so the result can be negative. Example: hcap 1 at tamb+2 and
        /// at tamb-1 sums to 1 before scaling.
        /// </summary>
        public static double calqstore(double[] cpll, double[] rholl, double[] cplr, double[] rholr, double[] told,
                                        double disnodey, int nnodesy, double tamb)
        {
            double[] hcap;
            double qstore = 0.0;
            int nnode;

            double cpr = 0, cpl = 0;
            double rhor = 0, rhol = 0;
            double v1;

            nnode = nnodesy;
            v1 = V1(disnodey);
            hcap = new double[nnode];

            for (int i = 0; i < nnode; i++)
            {
                // Variables
                if (i == 0)       // Variables for the top node
                {
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                }
                else if (i == nnode - 1)  // Variables for the bottom node
                {
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }
                else   // Variables for interior nodes
                {
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];

                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }

                //Definition of u(i)
                if ((i > 0) && (i < nnode - 1))
                {
                    hcap[i] = 0.5 * (rhol * cpl + rhor * cpr) * v1;
                }
                else if (i == 0)
                {
                    hcap[i] = 0.5 * rhor * v1 * cpr;
                }
                else if (i == nnode - 1)
                {
                    hcap[i] = 0.5 * rhol * v1 * cpl;
                }

                qstore = qstore + (hcap[i] * (told[i] - tamb));

            }

            return qstore * 144;
        }




        public static double calqflux(double tcold, double avel, double emiss, double vfb, double tbot)
        {

            double trbtm = emiss * vfb;
            double htot;
            double charlen = 36;

            // The flux is positive when tcold is above tbot; convection uses the fixed type
            // arguments 0, 0 and 1.
            htot = htcoeff.Calchrad(trbtm, tcold, tbot) + htcoeff.Calchconv(0, 0, 1, avel, Utility.Avg(tbot, tcold), tbot, charlen);
            double tflu = htot * (tcold - tbot);

            return tflu;
        }

        /// <summary>
        /// Same as calqflux, but the caller's fctype1 goes to Calchconv.
        /// </summary>
        public static double calqflux2(double tcold, double avel, double emiss, double vfb, double tbot, int fctype1)
        {

            double trbtm = emiss * vfb;
            double htot;
            double charlen = 36;

            htot = htcoeff.Calchrad(trbtm, tcold, tbot) + htcoeff.Calchconv(0, fctype1, 1, avel, Utility.Avg(tbot, tcold), tbot, charlen);
            double tflu = htot * (tcold - tbot);

            return tflu;
        }


        public static double V1(double delr)
        {
            return delr;
        }
    }
}
