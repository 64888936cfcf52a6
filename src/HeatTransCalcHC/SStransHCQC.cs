using System;
using System.Linq;

namespace HeatTransCalcHC
{
    public class SStransHCQC
    {
    /// <summary>
    /// Kept separate from SStransHC2.RO. calqstore sets it, so this class's geometry helpers use
    /// the last RI passed to calqstore.
    /// </summary>
    public static double RO;
     //This function calculates the instantaneous value of heat stored as a function of time

     public static double calqstore(double RI, double[] cpll, double[] rholl, double[] cplr, double[] rholr,
double[] told, double disnodey, int nnodesy, double tamb)
        {
        // Cylindrical counterpart of SStransHCQ.calqstore. End nodes use the half-shell volumes V2
        // and V3 without a further 0.5. RI must be nonzero because the result is divided by 2πRI;
        // RI=12 gives a divisor of about 75.4.
        double[] stored;
 double qstore=0.0;
 int nnodes;
 
double cp1 = 0;
double cp2 = 0;
double rho1 = 0;
double rho2 = 0;

double delr;

delr = disnodey;

RO = RI;
nnodes = nnodesy;
stored = new double[nnodes];

for(int i = 0; i < nnodes; i++)
  {
    // Get density and specific heat on each side of the node
    if (i == 0)
    {
      rho2 = rholr[i] / 1728.0;
      cp2 = cplr[i];
    }
    else if (i == nnodes-1)
    {
      rho1 = rholl[i] / 1728.0;
      cp1 = cpll[i];
    }
    else
    {
      rho2 = rholr[i] / 1728.0;
      cp2 = cplr[i];
      rho1 = rholl[i] / 1728.0;
      cp1 = cpll[i];
    }

      // Constants for INTERIOR nodes

      if (i != 0 && i != (nnodes-1))
      {
       stored[i] = (0.5 * (rho1 * cp1 + rho2 * cp2) * V1(i,delr));
      }
      
        // Constants for TOP node
      else if (i == 0)
      {
       stored[i] = rho2 * V2(i,delr) * cp2;
      }

      // Constants for BOTTOM node
      else if (i == nnodes - 1)
       {
       stored[i] = rho1 * V3(i,delr) * cp1;
      }
      
        // Add the heat stored in each node relative to ambient
        qstore = qstore + stored[i] * (told[i] - tamb);
  } // end i-loop

  // Scale the stored heat by the inner surface area
  return qstore * 144.0 / (2.0 * Math.PI * RI);

    }
    
     // Function to calculate heat transfer rate from the surface to its surroundings
    public static double calqflux(double RI, double tcold, double avel, double emiss, double vfb, double tbot)
     {
       double ec2;
       double ALPHA;
       double qflux;
       double cft;
     
        ec2 = vfb * emiss;
      
       // Find value of hconv for bottom of the bin

	cft = 36.0; // characteristic dimension

	// Same 36 length and coefficient sum as calctemp's bottom node, but wtype is fixed at 1 and no
	// 518400 divisor is applied.
	ALPHA = htcoeff.Calchrad(ec2,tcold,tbot) + htcoeff.Calchconv(0, 0, 1, avel, Utility.Avg(tbot,tcold), tbot, cft);
   
        // Calculate total heat transfer
        qflux = ALPHA * (tcold - tbot);
        return qflux;
     }
     
     // Variant of previous function that allows us to select free or mixed convection on surface
    public static double calqflux2(double RI, double tcold, double avel, double emiss, double vfb, double tbot, int fctype2)
    {
       double ec2;
       double ALPHA;
       double qflux;
       double cft;
     
        ec2 = vfb * emiss;
      
       // Find value of hconv for bottom of the bin

	cft = 36.0; // characteristic dimension

	ALPHA = htcoeff.Calchrad(ec2, tcold, tbot) + htcoeff.Calchconv(0, fctype2, 1, avel, Utility.Avg(tbot, tcold), tbot, cft);
   
        // Calculate total heat transfer
        qflux = ALPHA * (tcold - tbot);
        return qflux;  
     }
        public static double R(int jn, double delr)
        {
            double RI = RO;
            return (RI + jn * delr);
        }

        public static double V1(int jn, double delr)
        {
            return (2.0 * Math.PI) * R(jn, delr) * delr;
        }

        public static double V2(int jn, double delr)
        {
            // V2 + V3 at the same R equals V1, so the two half shells add up to one interior
            // shell.
            return (2.0 * Math.PI) * (R(jn, delr) + 0.25 * delr) * delr * 0.5;
        }

        public static double V3(int jn, double delr)
        {
            return (2.0 * Math.PI) * (R(jn, delr) - 0.25 * delr) * delr * 0.5;
        }

        public static double V4(int jn, double delr)
        {
            return (Math.PI) * Math.Pow(delr, 2.0) / 4.0;
        }
}
} // end namespace
