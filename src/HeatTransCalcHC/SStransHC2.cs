using System;

namespace HeatTransCalcHC
{
    public class SStransHC2
    {
        /// <summary>
        /// Radius of node 0, read by R and the geometry helpers. calctemp overwrites it on every
        /// call, so the helpers always use the last RI passed to calctemp.
        /// </summary>
        public static double RO;
        // Function to calculate temperature for 1-dimensional finite difference equation in cylinder
        public static double[] calctemp(double RI, double[] kll, double[] cpll, double[] rholl, double[] klr, double[] cplr, double[] rholr, double[] told, int ixpos, double dtsec, double disnodey, double ttop, double tbot, int nnodesy, double avel, double emiss, int fctype, int shtype, int gtype, int wtype, double vft, double vfb)
        {
            // Advances the node temperatures by one explicit step of dtfinal, which can be shorter
            // than dtsec. Node 0 faces ttop and the last node faces tbot. Densities and heat
            // capacities must be positive, since d[i] divides below. With nnodes of 1, node 0
            // takes the top branches only.
            double[] tnew;
            double[] V;
            double[,] A;
            int nnodes;
            double cft, dtfinal, delr, xsum = 0, ALPHA = 0, TLEFT, TRIGHT;
            double bcshort = 0, bound_long = 0;
            int ndon = 3;

            nnodes = nnodesy;
            delr = disnodey;
            double ec1 = vft * emiss;
            double ec2 = vfb * emiss;

            RO = RI;
            tnew = new double[nnodes];
            V = new double[nnodes];
            double[] d = new double[nnodes];
            A = new double[nnodes, ndon];

            for (int i = 0; i < nnodes; i++)
            {

                double kn1 = 0;
                double kn2 = 0;
                double rho1 = 0;
                double rho2 = 0;

                // Get conductivity and density on each side of the node
                if (i == 0)
                {
                    // Node 0 has no left neighbour, so kn1 and rho1 stay 0 and its left coupling
                    // comes from ALPHA instead.
                    kn2 = klr[i] / 518400.0;
                    rho2 = rholr[i] / 1728.0;
                }
                else if (i == nnodes - 1)
                {
                    kn1 = kll[i] / 518400.0;
                    rho1 = rholl[i] / 1728.0;
                }
                else
                {
                    kn2 = klr[i] / 518400.0;
                    rho2 = rholr[i] / 1728.0;
                    kn1 = kll[i] / 518400.0;
                    rho1 = rholl[i] / 1728.0;
                }

                // Find value of hconv for bottom of the bin.    *****NOTE: 36" chosen as characteristic dimension
                if (i == nnodes - 1)
                {

                    cft = 36.0;
                    // ALPHA uses the same 518400 divisor as the conductivities, so surface and
                    // conduction terms share one scale. Each boundary sets ALPHA just before its
                    // own node uses it.
                    ALPHA = (htcoeff.Calchrad(ec2, told[i], tbot) + htcoeff.Calchconv(0, 0, wtype, avel, Utility.Avg(tbot, told[i]), tbot, cft)) / 518400.0;
                }

                // Find value of hconv for top of the bin.    *****NOTE: 36" chosen as characteristic dimension
                if (i == 0)
                {

                    cft = 36.0;
                    ALPHA = (htcoeff.Calchrad(ec1, told[i], ttop) + htcoeff.Calchconv(gtype, fctype, wtype, avel, Utility.Avg(ttop, told[i]), ttop, cft)) / 518400.0;
                }

                // Constants for INTERIOR nodes
                if (i != 0 && i != (nnodes - 1))
                {
                    V[i] = 0.5 * (rho1 + rho2) * V1(i, delr);
                    d[i] = 0.5 * (rho1 * cpll[i] + rho2 * cplr[i]) * V1(i, delr);
                    A[i, 0] = A1(i, delr) * kn1;
                    A[i, 1] = A2(i, delr) * kn2;
                }
                // Constants for TOP node
                else if (i == 0)
                {
                    V[i] = 0.5 * rho2 * V2(i, delr);
                    d[i] = rho2 * V2(i, delr) * cplr[i];
                    // A8 is 2R at the node itself, the surface term. A1 and A2 use the faces at R
                    // - delr/2 and R + delr/2. With RO=10 and delr=2, node 1 has R=12, A1=11 and
                    // A2=13.
                    A[i, 0] = A8(i, delr) * ALPHA;
                    A[i, 1] = A2(i, delr) * kn2;
                }

                // Constants for BOTTOM node
                else if (i == nnodes - 1)
                { 
                    V[i] = 0.5 * rho1 * V3(i, delr);
                    d[i] = rho1 * V3(i, delr) * cpll[i];
                    A[i, 0] = A1(i, delr) * kn1;
                    A[i, 1] = A8(i, delr) * ALPHA;
                }

                A[i, 2] = A[i, 0] + A[i, 1];
                // TLEFT is the inverse of this node's explicit stability limit. xsum keeps the
                // largest, that of the most restrictive node.
                TLEFT = A[i, 2] / d[i];

                // This is just a check to see when we need a smaller time step
                if (TLEFT > xsum) xsum = TLEFT;

            }  // end i nnodes loop

            // This code optimizes the time step for accuracy and speed.
            dtfinal = 1.0 / xsum;
            // Staying at or below 1/xsum keeps 1 - dtfinal*A[i,2]/d[i] non-negative at every node.
            // With dtsec=60, a limit of 100 gives 60, a limit of 45 gives 30, and a limit of 20
            // stays 20.
            if (dtfinal >= dtsec)
            {
                dtfinal = dtsec;          // These if statements adjust the maximum time step provided
            }                               // so that it is smaller if necessary.
            else if (dtfinal >= dtsec / 2.0)
            {
                dtfinal = dtsec / 2.0;
            }

            // Having determined the timestep we can now calculate the
            // temperatures at time + delt
            for (int i = 0; i < nnodes; i++)
            {

                TRIGHT = dtfinal / d[i];

                // If we are in the top node the left boundary temperature depends on the surface type.
                if (i == 0)
                {
                    // Any other shtype leaves bcshort at its initial 0, because node 0 is the
                    // first pass.
                    if (shtype == 5) bcshort = 0;
                    if (shtype == 1) bcshort = ttop;
                }

                // Find the temp to the left and store into bcshort
                if (i != 0)
                {
                    bcshort = told[i - 1];
                }

                // Find the temp to the right and store into bound_long
                if (i == (nnodes - 1))
                {
                    bound_long = tbot;
                }

                if (i != (nnodes - 1))
                {
                    bound_long = told[i + 1];
                }

                // Boundary nodes reach their outside temperature through ALPHA in A[i,0] or
                // A[i,1].
                tnew[i] = told[i] * (1.0 - TRIGHT * A[i, 2])
                     + (bcshort * A[i, 0] + bound_long * A[i, 1]) * TRIGHT;
            } // end i-loop

            return tnew;
        }

        public static double R(int jn, double delr)
        {
            double RI = RO;
            return (RI + jn * delr);
        }

        public static double V1(int jn, double delr)
        {
            // Volume term for an interior node of the finite difference scheme
            return (2.0)*R(jn, delr) *delr;
        }

        public static double V2(int jn, double delr)
        {
            // Half cell on the outer side of the node, centred at R + delr/4. V2 + V3 at the same
            // R equals V1. RO=10 and delr=2 give 2*10.5*2*0.5 = 21.
            return (2.0) * (R(jn, delr) + 0.25 * delr) * delr * 0.5;
        }

        public static double V3(int jn, double delr)
        {
            return (2.0) * (R(jn, delr) - 0.25 * delr) * delr * 0.5;
        }

        public static double V4(int jn, double delr)
        {
            return (Math.Pow(delr, 2.0) / 4.0);
        }

        public static double A1(int jn, double delr)
        {
            return (2.0) * (R(jn, delr) - 0.5 * delr) / delr;
        }

        public static double A2(int jn, double delr)
        {
            return (2.0) * (R(jn, delr) + 0.5 * delr) / delr;
        }

        public static double A4(int jn, double delr)
        {
            return (2.0) * delr / (4.0 * delr);
        }

        public static double A8(int jn, double delr)
        {
            return (2.0) * R(jn, delr);
        }
    
    }
} // end namespace
