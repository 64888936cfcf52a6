/*
 * Advances a one-dimensional node column by one explicit step, from the top boundary at ttop down
 * to the bottom boundary at tbot. Each method walks the nodes twice. The first pass builds, per
 * node, the conductance to the node above (au[i,0]), the conductance to the node below (au[i,1]),
 * their sum and a heat capacity tf, and tracks the largest sum/tf. The second pass picks a stable
 * step from that maximum and updates every node from the old temperatures only. The variants
 * differ in boundary handling, in latent heat tracked through the caller-owned qaccumM array, and
 * in variable layer thickness. V1, A1, A4 and MeanK supply the geometry and averaged-conductivity
 * factors.
 */
namespace HeatTransCalcHC
{
    public class SStransHC1
    {
        /// <summary>
        /// Each node is shared by two half-cells: the l arrays describe the half above the node and
        /// the r arrays the half below. The top node reads only the r arrays and the bottom node
        /// only the l arrays. told and the property arrays need nnodesy entries.
        /// </summary>
        public static double[] calctemp(double[] kll, double[] cpll, double[] rholl, double[] klr, double[] cplr, double[] rholr, double[] told,
                            int ixpos, double dtsec, double disnodey, double ttop, double tbot, int nnodesy, double avel, double emiss,
                            int fctype, int shtype, int gtype, int wtype, double vft, double vfb)
        {
            double[] tnew;
            double[] mass;
            double[] tf;
            double[] delx;
            double[,] au;
            int nnode;
            double kfr = 0, kfl = 0;
            double tbl = 0, b = 0;
            double conv = 0, convbot = 0;
            double v1, a1, a4;
            double axv = 0;
            double ar = 0;
            double cpr = 0, cpl = 0;
            double rhor = 0, rhol = 0;
            double yvar = 0;
            double trbtm, trtop;
            double convb;
            double dely;
            int nYvar = 3;

            double charlen = 36;

            nnode = nnodesy;
            dely = disnodey;
            // trbtm and trtop are emiss scaled by the view factors; they are passed to Calchrad in
            // place of a plain emissivity.
            trbtm = emiss * vfb;
            trtop = emiss * vft;

            // Define Arrays
            tnew = new double[nnode];
            mass = new double[nnode];
            tf = new double[nnode];
            delx = new double[nnode];
            au = new double[nnode, nYvar];

            // The first pass only reads told, so node order does not affect the coefficients.
            for (int i = 0; i < nnode; i++)
            {
                // Variables
                if (i == 0)       // Variables for the top node
                {
                    // Conductivities are divided by 12*43200 and densities by 12*144. The boundary
                    // coefficients below use the same divisor as the conductivities, so all
                    // entries of au share one scaling.
                    kfr = klr[i] / (12 * 43200);
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                }
                else if (i == nnode - 1)  // Variables for the bottom node
                {
                    kfl = kll[i] / (12 * 43200);
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }
                else   // Variables for interior nodes
                {
                    kfr = klr[i] / (12 * 43200);
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                    kfl = kll[i] / (12 * 43200);
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }

                ///////////////////////////
                // Heat Transfer Coeff ////
                ///////////////////////////
                //---------------------------------------
                // Bottom Boundary Condition
                //---------------------------------------
                if (i == nnode - 1)
                {
                    // Radiation plus convection at the bottom, evaluated at the node's old
                    // temperature, with tbot as the surroundings and their mean as the film
                    // temperature.
                    convb = htcoeff.Calchrad(trbtm, told[i], tbot) + htcoeff.Calchconv(0, 0, wtype, avel, Utility.Avg(tbot, told[i]), tbot, charlen);

                    convbot = convb / (12 * 43200);
                }


                //---------------------------------------
                // Top Boundary Condition
                //---------------------------------------
                if (i == 0)
                {
                    // The top coefficient passes gtype and fctype to Calchconv where the bottom
                    // passes zeros, and it fixes its wtype argument to 0.
                    convb = htcoeff.Calchrad(trtop, told[i], ttop) + htcoeff.Calchconv(gtype, fctype, 0, avel,
                                         Utility.Avg(ttop, told[i]), ttop, charlen);

                    conv = convb / (12 * 43200);
                }

                if ((i > 0) && (i < nnode - 1))  //  For interior nodes
                {
                    // Interior nodes: each side's conductance is that half-cell's conductivity
                    // over dely. tf adds the two half-cell capacities, each over half of dely.
                    v1 = V1(dely);
                    a1 = A1(dely);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a1 * kfr;
                    mass[i] = 0.5 * (rhol + rhor) * v1;
                    tf[i] = 0.5 * (rhol * cpl + rhor * cpr) * v1;
                }
                else if (i == 0)                   // For the top node
                {
                    // au[0,0] is the surface coefficient itself (A4 always gives 1), and the
                    // capacity covers only the half-cell below the node.
                    a4 = A4(dely);
                    v1 = V1(dely);
                    a1 = A1(dely);
                    au[i, 1] = a1 * kfr;
                    au[i, 0] = a4 * conv;
                    mass[i] = 0.5 * rhor * v1;
                    tf[i] = 0.5 * rhor * v1 * cpr;

                }
                else if (i == nnode - 1)                      // Calculations for the bottom node tnew(i)
                {
                    // Mirror of the top node: au[i,1] carries the bottom surface coefficient, and
                    // tf covers only the upper half-cell.
                    a4 = A4(dely);
                    v1 = V1(dely);
                    a1 = A1(dely);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a4 * convbot;
                    mass[i] = 0.5 * rhol * v1;
                    tf[i] = 0.5 * rhol * v1 * cpl;
                }


                /////////////////////////////////////////
                // Update deltax and time step
                //---------------------------------------
                au[i, nYvar - 1] = au[i, 0] + au[i, 1];                    // Add top and bottom nodes together and fill the last column of au

                // axv is the rate at which this node relaxes toward its neighbours; the largest
                // rate limits the explicit step.
                axv = au[i, nYvar - 1] / tf[i];

                if (axv > ar)                 // This is the highest value in axv array (ar), the denominator.  This is an accumulation.
                {
                    ar = axv;
                }

            }

            // With a step of 1/ar, delx*au[i,2] is at most 1 for every node, so the weight on told
            // in the update never goes negative. If every axv is zero, ar stays 0 and 1/ar is
            // positive infinity, which the check below clamps to dtsec.
            yvar = 1 / ar;                       // yvar is the stable time step

            // The step never exceeds dtsec, and the update covers yvar, not necessarily dtsec.
            // Example: 1/ar of 100 gives 60 for dtsec 60, 75 for dtsec 150, and stays 100 for
            // dtsec 300.
            if (yvar >= dtsec)
            {
                yvar = dtsec;
            }
            else if (yvar >= dtsec / 2)
            {
                yvar = dtsec / 2;
            }

            for (int i = 0; i < nnode; i++)
            {
                // delx turns a conductance into a temperature weight for this node over the chosen
                // step.
                delx[i] = yvar / tf[i];

                // tbl is the temperature above the node and b the one below; each pair of tests is
                // exclusive, so only node 0 sees ttop and only the last node sees tbot.
                if (i == 0)                 // Define variables for the top node tnew(i)
                {
                    tbl = ttop;
                }
                if (i != 0)
                {
                    tbl = told[i - 1];
                }
                if (i == nnode - 1)                   // Define variables for the bottom node tnew(i)
                {
                    b = tbot;
                }
                if (i != nnode - 1)
                {
                    b = told[i + 1];
                }

                // The old temperature is weighted by 1 - delx*au[i,2], and each neighbour by its
                // conductance times delx. Example: au {1,1}, tf 10 and yvar 5 give delx 0.5, so
                // tnew is 0.5*(tbl+b), the mean of the neighbours.
                tnew[i] = told[i] * (1 - delx[i] * au[i, nYvar - 1]) + (tbl * au[i, 0] + b * au[i, 1]) * delx[i];
            }

            return tnew;
        }



        /// <summary>
        /// Same explicit step as calctemp, but the bottom node is insulated: convbot is 0, so
        /// au[nnode-1,1] is 0 and tbot never changes the result. The top coefficient uses pdim
        /// instead of the fixed length 36.
        /// </summary>
        public static double[] calctempMelt(double[] kll, double[] cpll, double[] rholl, double[] klr, double[] cplr, double[] rholr, double[] told,
                                   int ixpos, double dtsec, double disnodey, double ttop, double tbot, int nnodesy, 
                                   double avel, double emiss, int fctype, int shtype, int gtype, int wtype, double vft, double vfb,
                                   double pdim)
        {
            double[] tnew;
            double[] mass;
            double[] tf;
            double[] delx;
            double[,] au;
            int nnode;
            double kfr = 0, kfl = 0;
            double tbl = 0, b = 0;
            double conv = 0, convbot = 0;
            double v1, a1, a4;
            double axv = 0;
            double ar = 0;
            double cpr = 0, cpl = 0;
            double rhor = 0, rhol = 0;
            double yvar = 0;
            double trtop;
            double convb;
            double dely;
            int nYvar = 3;

            nnode = nnodesy;
            dely = disnodey;
            trtop = emiss * vft;

            // Define Arrays
            tnew = new double[nnode];
            mass = new double[nnode];
            tf = new double[nnode];
            delx = new double[nnode];
            au = new double[nnode, nYvar];

            // The property and capacity logic in this loop matches calctemp; only the boundary
            // coefficients differ.
            for (int i = 0; i < nnode; i++)
            {
                // Variables
                if (i == 0)       // Variables for the top node
                {
                    kfr = klr[i] / (12 * 43200);
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                }
                else if (i == nnode - 1)  // Variables for the bottom node
                {
                    kfl = kll[i] / (12 * 43200);
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }
                else   // Variables for interior nodes
                {
                    kfr = klr[i] / (12 * 43200);
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                    kfl = kll[i] / (12 * 43200);
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }

                ///////////////////////////
                // Heat Transfer Coeff ////
                ///////////////////////////
                //---------------------------------------
                // Bottom Boundary Condition
                //---------------------------------------
                if (i == nnode - 1)
                {
                    // wtype is a by-value parameter, so this changes only the local copy; the top
                    // coefficient below always sees 0.
                    wtype = 0;
                    convbot = 0;
                }


                //---------------------------------------
                // Top Boundary Condition
                //---------------------------------------
                if (i == 0)
                {
                    wtype = 0;
                    // pdim is passed where calctemp passes its fixed characteristic length.
                    convb = htcoeff.Calchrad(trtop, told[i], ttop) + htcoeff.Calchconv(gtype, fctype, wtype, avel,
                                         Utility.Avg(ttop, told[i]), ttop, pdim);

                    conv = convb / (12 * 43200);
                }

                if ((i > 0) && (i < nnode - 1))  //  For interior nodes
                {
                    v1 = V1(dely);
                    a1 = A1(dely);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a1 * kfr;
                    mass[i] = 0.5 * (rhol + rhor) * v1;
                    tf[i] = 0.5 * (rhol * cpl + rhor * cpr) * v1;
                }
                else if (i == 0)                   // For the top node
                {
                    a4 = A4(dely);
                    v1 = V1(dely);
                    a1 = A1(dely);
                    au[i, 1] = a1 * kfr;
                    au[i, 0] = a4 * conv;
                    mass[i] = 0.5 * rhor * v1;
                    tf[i] = 0.5 * rhor * v1 * cpr;

                }
                else if (i == nnode - 1)                      // Calculations for the bottom node tnew(i)
                {
                    a4 = A4(dely);
                    v1 = V1(dely);
                    a1 = A1(dely);
                    au[i, 0] = a1 * kfl;
                    // Multiplying by the zero convbot removes the lower neighbour from the bottom
                    // node's sum, so its step limit comes from conduction alone.
                    au[i, 1] = a4 * convbot;
                    mass[i] = 0.5 * rhol * v1;
                    tf[i] = 0.5 * rhol * v1 * cpl;
                }


                /////////////////////////////////////////
                // Update deltax and time step
                //---------------------------------------
                au[i, nYvar - 1] = au[i, 0] + au[i, 1];                    // Add top and bottom nodes together and fill the last column of au

                axv = au[i, nYvar - 1] / tf[i];

                if (axv > ar)                 // This is the highest value in axv array (ar), the denominator.  This is an accumulation.
                {
                    ar = axv;
                }

            }

            // Same stable-step choice as calctemp: at most dtsec, and dtsec/2 when 1/ar lies
            // between dtsec/2 and dtsec.
            yvar = 1 / ar;                       // yvar is the stable time step

            if (yvar >= dtsec)
            {
                yvar = dtsec;
            }
            else if (yvar >= dtsec / 2)
            {
                yvar = dtsec / 2;
            }

            
            for (int i = 0; i < nnode; i++)
            {
                delx[i] = yvar / tf[i];

                if (i == 0)                 // Define variables for the top node tnew(i)
                {
                    tbl = ttop;
                }
                if (i != 0)
                {
                    tbl = told[i - 1];
                }
                if (i == nnode - 1)                   // Define variables for the bottom node tnew(i)
                {
                    b = tbot;
                }
                if (i != nnode - 1)
                {
                    b = told[i + 1];
                }

                // For the bottom node au[i,1] is 0, so b = tbot drops out of this sum.
                tnew[i] = told[i] * (1 - delx[i] * au[i, nYvar - 1]) + (tbl * au[i, 0] + b * au[i, 1]) * delx[i];
            }

            return tnew;
        }


        /// <summary>
        /// Explicit step with latent heat for nodes flagged 1 in nodenum: such a node is held at
        /// mtemp while qaccumM[i] fills up to mht times the node mass. The caller owns qaccumM,
        /// which needs nnodesy entries and carries melt progress between calls. nodenum needs
        /// nnodesy entries, and the bottom is insulated as in calctempMelt.
        /// </summary>
        public static double[] calctempMeltLatent(int[] nodenum, double[] kll, double[] cpll, double[] rholl, double[] klr, double[] cplr,
                double[] rholr, double[] told, int ixpos, double dtsec, double disnodey, double ttop, double tbot, int nnodesy,
                double avel, double emiss, int fctype, int shtype, int gtype, int wtype, double vft, double vfb,
                double pdim, double mht, double mtemp, ref double[] qaccumM)
        {

            double[] tnew;
            double[] mass;
            double[] tf;
            double[] delx;
            double[,] au;

            int nnode;
            double kfr = 0, kfl = 0;
            double tbl = 0, b = 0;
            double conv = 0, convbot = 0;
            double a1, a4;
            double axv = 0;
            double ar = 0;
            double cpr = 0, cpl = 0;
            double rhor = 0, rhol = 0;
            double yvar = 0;
            double trtop;
            double convb;
            double dely, qmelt;
            int nYvar = 3;

            nnode = nnodesy;
            dely = disnodey;
            trtop = emiss * vft;

            // Define Arrays
            tnew = new double[nnode];
            mass = new double[nnode];
            tf = new double[nnode];
            delx = new double[nnode];
            au = new double[nnode, nYvar];

            for (int i = 0; i < nnode; i++)
            {
                // Variables
                if (i == 0)       // Variables for the top node
                {
                    kfr = klr[i] / (12 * 43200);
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                }
                else if (i == nnode - 1)  // Variables for the bottom node
                {
                    kfl = kll[i] / (12 * 43200);
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }
                else   // Variables for interior nodes
                {
                    kfr = klr[i] / (12 * 43200);
                    rhor = rholr[i] / (12 * 144);
                    cpr = cplr[i];
                    kfl = kll[i] / (12 * 43200);
                    rhol = rholl[i] / (12 * 144);
                    cpl = cpll[i];
                }

                ///////////////////////////
                // Heat Transfer Coeff ////
                ///////////////////////////
                //---------------------------------------
                // Bottom Boundary Condition
                //---------------------------------------
                if (i == nnode - 1)
                {
                    wtype = 0;
                    convbot = 0;
                }


                //---------------------------------------
                // Top Boundary Condition
                //---------------------------------------
                if (i == 0)
                {
                    wtype = 0;
                    convb = htcoeff.Calchrad(trtop, told[i], ttop) + htcoeff.Calchconv(gtype, fctype, wtype, avel,
                                         Utility.Avg(ttop, told[i]), ttop, pdim);

                    conv = convb / (12 * 43200);

                }

                if ((i > 0) && (i < nnode - 1))  //  For interior nodes
                {
                    a1 = A1(dely);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a1 * kfr;
                    tf[i] = 0.5 * (rhol * cpl + rhor * cpr) * V1(dely);
                    // mass uses the same half-cell split as tf but without cp; it sets each node's
                    // latent capacity below.
                    mass[i] = 0.5 * (rhol + rhor) * V1(dely);
                }
                else if (i == 0)
                {
                    a4 = A4(dely);
                    a1 = A1(dely);
                    au[i, 1] = a1 * kfr;
                    au[i, 0] = a4 * conv;
                    tf[i] = 0.5 * rhor * V1(dely) * cpr;
                    mass[i] = 0.5 * rhor * V1(dely);
                }
                else if (i == nnode - 1)
                {
                    a4 = A4(dely);
                    a1 = A1(dely);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a4 * convbot;
                    tf[i] = 0.5 * rhol * V1(dely) * cpl;
                    mass[i] = 0.5 * rhol * V1(dely);
                }


                /////////////////////////////////////////
                // Update deltax and time step
                //---------------------------------------
                au[i, nYvar - 1] = au[i, 0] + au[i, 1];                    // Add top and bottom nodes together and fill the last column of au

                axv = au[i, nYvar - 1] / tf[i];

                if (axv > ar)                 // This is the highest value in axv array (ar), the denominator.  This is an accumulation.
                {
                    ar = axv;
                }

            }

            // Same stable-step rule as calctemp; the melt bookkeeping below uses this yvar as the
            // time covered.
            yvar = 1 / ar;                       // yvar is the stable time step

            if (yvar >= dtsec)
            {
                yvar = dtsec;
            }
            else if (yvar >= dtsec / 2)
            {
                yvar = dtsec / 2;
            }

            

            for (int i = 0; i < nnode; i++)
            {
                delx[i] = yvar / tf[i];
                // qmelt is the latent energy the node absorbs before it may rise above mtemp.
                // Example: mht 2 and mass 3 give 6.
                qmelt = mht * mass[i];

                if (i == 0)                   // Define variables for the top node tnew(i)
                {
                    tbl = ttop;

                }
                if (i != 0)
                {
                    tbl = told[i - 1];
                }
                if (i == nnode - 1)                   // Define variables for the bottom node tnew(i)
                {
                    b = tbot;
                }
                if (i != nnode - 1)
                {
                    b = told[i + 1];
                }

                // Energy out
                double qf = yvar * (au[i, 0] * (tbl - told[i]) + au[i, 1] * (b - told[i]));
              
                // qf is the net heat gained over the step from both neighbours, and qf/tf equals
                // the temperature change of the explicit update in calctemp.
                double deltaT = qf / tf[i];

                // Calc for melting nodes
                if (nodenum[i] == 1)
                {
                    // A melting node below mtemp warms normally, and any overshoot past mtemp goes
                    // into qaccumM. Example: tf 2, told mtemp-1 and qf 6 give deltaT 3 and an
                    // overshoot of 2, so tnew is mtemp and qaccumM gains 4.
                    if (told[i] < mtemp)                 // Just in case we get through a node without melting it
                    {
                        tnew[i] = told[i] + deltaT;

                        // Now check for exceeding melt temperature
                        if (tnew[i] > mtemp)
                        {
                            double deltaTmelt = tnew[i] - mtemp;
                            double qfmelt = deltaTmelt * tf[i];
                            tnew[i] = mtemp;
                            qaccumM[i] = qaccumM[i] + qfmelt;
                        }

                    }
                    else if ((told[i] == mtemp) && (qaccumM[i] < qmelt))      // We are at melt temperature and need to absorb energy
                    {
                        // The exact equality holds when the caller passes back the stored mtemp.
                        // While the node is held there, all of qf goes to qaccumM, so the last
                        // step can take it past qmelt, and a negative qf draws it down.
                        qaccumM[i] = qaccumM[i] + qf;
                        tnew[i] = mtemp;
                    }
                    else                     // We've melted all we need and can apply regular heat transfer eqn
                    {
                        // Also reached when told is above mtemp; a node that later cools below
                        // mtemp goes back to the first branch.
                        tnew[i] = told[i] + deltaT;
                    }
                }
                else                // Not a melting node, just apply the heat transfer equation
                {
                    // Nodes not flagged 1 ignore mtemp, mht and qaccumM apart from the clamp
                    // below.
                    tnew[i] = told[i] + deltaT;
                }

                // Heat lost at mtemp can empty qaccumM[i] but cannot leave it below zero.
                if (qaccumM[i] < 0)
                {
                    qaccumM[i] = 0;
                }

            }
            return tnew;
        }


       
        /// <summary>
        /// Explicit step for a column whose cells have different thicknesses, given in layerth.
        /// Each node has one rho and cp, while kll and klr are combined at the faces with MeanK.
        /// The order of the else-if chain matters: when nnodesy is 3, node 1 takes the i == 1
        /// branch. With five or more nodes, layerth needs nnodesy-1 entries, because the last
        /// interior node reads layerth[i+1].
        /// </summary>
        public static double[] calctempmultilayer(double[] kll, double[] klr, double[] cpl, double[] rhol, double[] told,
                                                int ixpos, double dtsec, double[]layerth, double ttop, double tbot, int nnodesy, 
                                                double avel, double emiss, int fctype, int shtype, int gtype, int wtype, 
                                                double vft, double vfb)
        {
            double[] tnew;
            double[] mass;
            double[] tf;
            double[] delx;
            double[,] au;
            int nnode;
            double kfr = 0, kfl = 0;
            double tbl = 0, b = 0;
            double conv = 0, convbot = 0;
            double v1, a1, a1a, a4;
            double axv = 0;
            double ar = 0;
            double cp = 0;
            double rho = 0;
            double yvar = 0;
            double trbtm, trtop;
            double convb;
            int nYvar = 3;

            double charlen = 36;

            nnode = nnodesy;
            trbtm = emiss * vfb;
            trtop = emiss * vft;

            // Define Arrays
            tnew = new double[nnode];
            mass = new double[nnode];
            tf = new double[nnode];
            delx = new double[nnode];
            au = new double[nnode, nYvar];

            for (int i = 0; i < nnode; i++)
            {
                // Variables
                if (i == 0)       // Variables for the top node
                {
                    kfr = klr[i] / (12 * 43200);
                    rho = rhol[i] / (12 * 144);
                    cp = cpl[i];
                }
                else if (i == 1)
                {
                    kfl = klr[i] / (12 * 43200);
                    // Node 1's upper face uses klr[1] alone and its lower face the mean of its own
                    // two sides; node nnode-2 mirrors this.
                    kfr = MeanK(klr[i], kll[i]) / (12 * 43200);
                    rho = rhol[i] / (12 * 144);
                    cp = cpl[i];
                }
                else if (i == nnode - 2)
                {
                    kfl = MeanK(kll[i], klr[i]) / (12 * 43200);
                    kfr = kll[i] / (12 * 43200);
                    rho = rhol[i] / (12 * 144);
                    cp = cpl[i];
                }
                else if (i == nnode - 1)  // Variables for the bottom node
                {
                    kfl = kll[i] / (12 * 43200);
                    rho = rhol[i] / (12 * 144);
                    cp = cpl[i];
                }
                else   // Variables for interior nodes
                {
                    // Interior faces pair a node's own side value with the facing side of its
                    // neighbour.
                    kfr = MeanK(klr[i], kll[i + 1]) / (12 * 43200);
                    kfl = MeanK(kll[i], klr[i - 1]) / (12 * 43200);
                    rho = rhol[i] / (12 * 144);
                    cp = cpl[i];
                }

                ///////////////////////////
                // Heat Transfer Coeff ////
                ///////////////////////////
                //---------------------------------------
                // Bottom Boundary Condition
                //---------------------------------------
                if (i == nnode - 1)
                {
                    // The bottom coefficient is built as in calctemp, with tbot as the
                    // surroundings.
                    convb = htcoeff.Calchrad(trbtm, told[i], tbot) + htcoeff.Calchconv(0, 0, wtype, avel, Utility.Avg(tbot, told[i]), tbot, charlen);

                    convbot = convb / (12 * 43200);
                }


                //---------------------------------------
                // Top Boundary Condition
                //---------------------------------------
                if (i == 0)
                {
                    convb = htcoeff.Calchrad(trtop, told[i], ttop) + htcoeff.Calchconv(gtype, fctype, wtype, avel,
                                         Utility.Avg(ttop, told[i]), ttop, charlen);

                    conv = convb / (12 * 43200);
                }

                if (i == 0)  // For top node - 1st thickness
                {
                    v1 = V1(layerth[0]);
                    a4 = A4(layerth[0]);
                    // The distance from the top node to node 1 is 0.75 of the first layer, and tf
                    // covers half of that layer. Example: layerth[0] of 0.4 gives a1 = 1/0.3,
                    // about 3.33.
                    a1 = A1(0.75 * layerth[0]);
                    mass[i] = 0.5 * rho * v1;
                    tf[i] = 0.5 * rho * v1 * cp;
                    au[i, 0] = a4 * conv;                      // top nodes
                    au[i, 1] = a1 * kfr;                       // bottom nodes
                }
                else if (i == 1)  // For top node + 1
                {
                    v1 = V1(layerth[0]);
                    a1 = A1(0.75 * layerth[0]);
                    // Node 1's lower face spans a quarter of layer 0 plus half of layer 1.
                    a1a = A1(0.25 * layerth[0] + 0.5 * layerth[1]);
                    mass[i] = 0.5 * rho * v1;
                    tf[i] = 0.5 * rho * v1 * cp;
                    au[i, 0] = a1 * kfl;                    // top nodes
                    au[i, 1] = a1a * kfr;                   // bottom nodes
                }
                else if (i == nnode - 2)             // Node above the bottom node
                {
                    // The node above the bottom and the bottom node both take their volume from
                    // layerth[nnode-3].
                    v1 = V1(layerth[nnode - 3]);
                    a1 = A1(0.25 * layerth[nnode - 3] + 0.5 * layerth[nnode - 4]);
                    a1a = A1(0.75 * layerth[nnode - 3]);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a1a * kfr;
                    mass[i] = 0.5 * rho * v1;
                    tf[i] = 0.5 * rho * v1 * cp;
                }
                else if (i == nnode - 1)                      // Calculations for the bottom node
                {
                    v1 = V1(layerth[nnode - 3]);
                    a1 = A1(0.75 * layerth[nnode - 3]);
                    a4 = A4(layerth[nnode - 3]);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a4 * convbot;
                    mass[i] = 0.5 * rho * v1;
                    tf[i] = 0.5 * rho * v1 * cp;
                }
                else                // For interior nodes
                {
                    // Interior nodes use the full layer i as volume, and each face distance is
                    // half of each adjacent layer. Example: layers 0.2, 0.4 and 0.6 around node i
                    // give distances 0.3 and 0.5.
                    v1 = V1(layerth[i]);
                    a1 = A1(0.5 * layerth[i] + 0.5 * layerth[i - 1]);
                    a1a = A1(0.5 * layerth[i] + 0.5 * layerth[i + 1]);
                    au[i, 0] = a1 * kfl;
                    au[i, 1] = a1a * kfr;
                    mass[i] = rho * v1;
                    tf[i] = rho * cp * v1;
                }
                /////////////////////////////////////////
                // Update deltax and time step
                //---------------------------------------
                au[i, nYvar - 1] = au[i, 0] + au[i, 1];                    // Add top and bottom nodes together and fill the last column of au

                axv = au[i, nYvar - 1] / tf[i];

                if (axv > ar)                 // This is the highest value in axv array (ar), the denominator.  This is an accumulation.
                {
                    ar = axv;
                }
            }

            // Same stable-step rule as calctemp, so thin layers with small tf shorten yvar for the
            // whole column.
            yvar = 1 / ar;                       // yvar is the stable time step

            if (yvar >= dtsec)
            {
                yvar = dtsec;
            }
            else if (yvar >= dtsec / 2)
            {
                yvar = dtsec / 2;
            }

            for (int i = 0; i < nnode; i++)
            {
                delx[i] = yvar / tf[i];

                if (i == 0)                 // Define variables for the top node tnew(i)
                {
                    tbl = ttop;
                }
                if (i != 0)
                {
                    tbl = told[i - 1];
                }
                if (i == nnode - 1)                   // Define variables for the bottom node tnew(i)
                {
                    b = tbot;
                }
                if (i != nnode - 1)
                {
                    b = told[i + 1];
                }

                // Same explicit update as calctemp, using the thickness-based conductances.
                tnew[i] = told[i] * (1 - delx[i] * au[i, nYvar - 1]) + (tbl * au[i, 0] + b * au[i, 1]) * delx[i];
            }

            return tnew;
        }

        // Calculate the 4 EQ values

        public static double V1(double delr)
        {
            // V1 returns its argument, so capacities scale with thickness alone.
            return delr;
        }

        public static double A1(double delr)
        {
            // A1 is the reciprocal of the distance; a zero distance gives infinity.
            return 1.0 / delr;
        }

        public static double A4(double delr)
        {
            // A4 ignores its argument and always returns 1, so surface terms equal the coefficient
            // itself.
            return 1.0;
        }

        /// <summary>
        /// Harmonic mean 2ab/(a+b): 1 and 3 give 1.5, so the smaller value dominates; two zeros
        /// give NaN.
        /// </summary>
        public static double MeanK(double a, double b)
        {
            double c =0 ;
            c = 2 * (a * b) / (a + b);

            return c;
        }
    }
}
