/*
 * Converts a number between two unit systems. Each quantity has a pair of static methods, one
 * named EtoM and one named MtoE, and each takes a mode code and a value and returns a double. No
 * state is shared, and the methods may be called in any order, because every call builds its
 * factors as locals. Outside dconvEtoE and dconvMtoM, mode 0 returns the value unchanged. Modes 1
 * and 2 apply a factor, plus an offset in the temperature and gauge-pressure pairs, and a mode
 * with no case returns 0.0. Most pairs use reciprocal factors, so EtoM followed by MtoE in the
 * same mode gives back the input up to floating-point rounding.
 */
using System;

namespace UtilityClass
{


/// <summary>
/// The class has no fields and only static methods, so an instance holds nothing. Callers use
/// Units.Name(mode, value), and any method can be called at any time from any caller without setup.
/// </summary>
public class Units
  { // Units class
#region (1) Length Conversion
    
    // length convert to SI units
    public static double LconvEtoM(int utype, double len) // Length, In
      { double rtnval = 0.0;
        // Modes 1 and 2 both multiply by this factor, so they give the same result: 10 becomes
        // 25.4. The result starts at 0.0 and the switch has no default, so a mode other than 0, 1
        // or 2 returns 0.0 instead of throwing.
        double reenttovalue = 2.54;
        // The mode is an int compared against constant cases. Negative numbers and values above 2
        // find no case and fall out of the switch with rtnval still 0.0.
        switch (utype) 
          {
            // Mode 0 returns the value as given, so a caller can pass one mode variable through
            // every call and get the value unchanged when no conversion is selected.
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }                           // end switch
        // The arithmetic is done in double, so a NaN input returns NaN and a very large input
        // overflows to infinity rather than raising an exception.
        return rtnval;
      }
    
    /// <summary>
    /// This reverses LconvEtoM. The factor is 1/2.54 written out as a literal, so with the same
    /// mode 25.4 comes back as 10 within floating-point rounding. Modes 1 and 2 are identical here
    /// too, and an unlisted mode yields 0.0.
    /// </summary>
    public static double LconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 0.39370078740157477;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;   
          }                           // end switch
        return rtnval;
      }

    // length convert to SI units in small units (inches, mm, etc)
    public static double LsconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // This has the same shape as LconvEtoM with a factor ten times larger. Mode 1 or 2 turns 3
        // into 76.2, mode 0 returns 3, and mode 5 returns 0.0.
        double reenttovalue = 25.4;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/25.4, which reverses LsconvEtoM, so 76.2 in mode 1 gives 3 up to rounding.
    /// </summary>
    public static double LsconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 0.03937007874015748;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break; 
          }
        return rtnval;
      }

    // length convert to SI units in large units (feet, meters, etc)
    public static double LSconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 0.3048, so 10 becomes 3.048. Mode 0 passes the value through
        // and any other mode gives 0.0.
        double reenttovalue = 0.3048;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// Modes 1 and 2 multiply by 3.28, so 1 becomes 3.28. The factor is a literal chosen separately
    /// from LSconvEtoM's, not computed from it.
    /// </summary>
    public static double LSconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 3.28;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }
    
    // convert velocities ft/s to m/s
    public static double SMconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 15.625, so 2 becomes 31.25. SMconvMtoE multiplies by 0.064,
        // which equals 1/15.625, so the two methods reverse each other exactly.
        double reenttovalue = 15.625;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// This uses the reciprocal of SMconvEtoM's factor, so 31.25 in mode 1 returns 2. The result
    /// starts at 0.00, the same double as 0.0, so an unknown mode still returns zero.
    /// </summary>
    public static double SMconvMtoE(int utype, double len)
      { double rtnval = 0.00;
        double defaulttovalue = 0.064;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }
    
    // convert velocities miles/hr to m/s
    public static double MIconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 39.6875, so 4 becomes 158.75. MIconvMtoE applies the
        // reciprocal factor.
        double reenttovalue = 39.6875;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor equals 1/39.6875, so 158.75 returns to 4 up to rounding, reversing MIconvEtoM
    /// mode for mode.
    /// </summary>
    public static double MIconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 0.025196850393700787;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }

    // convert ft2/s to m2/s
    public static double DAconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // The factor is 0.3048 squared, 0.09290304, computed by Math.Pow on every call rather than
        // stored. 100 becomes about 9.290304.
        double reenttovalue = System.Math.Pow(0.3048,2.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is one over the same Pow result DAconvEtoM uses, so the pair reverse each other
    /// apart from rounding: 9.290304 gives back about 100.
    /// </summary>
    public static double DAconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 1/System.Math.Pow(0.3048,2.0);                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }

    // convert inches2 to m2
    public static double AconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // The factor is 2.54 squared, 6.4516, recomputed on each call, so 2 becomes 12.9032.
        double reenttovalue = System.Math.Pow(2.54,2.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// In 1/System.Math.Pow(2.54,2) the literal 1 is an int but Pow returns a double, so the
    /// division is floating point rather than integer division. 12.9032 returns about 2.
    /// </summary>
    public static double AconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 1/System.Math.Pow(2.54,2);                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }
    
    // convert mm2 to m2
    public static double AsconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // The factor is 25.4 squared, 645.16, which is a hundred times the factor in AconvEtoM, so
        // 1 becomes 645.16.
        double reenttovalue = System.Math.Pow(25.4,2.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// This multiplies by one over 645.16, which reverses AsconvEtoM when the same mode is used.
    /// </summary>
    public static double AsconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 1/System.Math.Pow(25.4,2.0);                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break; 
          }
        return rtnval;
      }
    
    // convert inches3 to m3
    public static double volconvEtoM(int utype, double len) // Volume, In
      { double rtnval = 0.0;
        // The factor is 2.54 cubed, 16.387064, so 1 becomes 16.387064 in modes 1 and 2. This name
        // differs from VolconvEtoM only in the case of its first letter, and C# treats the two as
        // separate methods, so the right one must be picked by exact case.
        double reenttovalue = System.Math.Pow(2.54,3.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// This multiplies by the reciprocal of the cube in volconvEtoM, so 16.387064 returns about 1.
    /// </summary>
    public static double volconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 1/System.Math.Pow(2.54,3.0);                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;
          }
        return rtnval;
      }
    
    // convert ft3 to m3
    public static double VolconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // The factor is 0.3048 cubed, about 0.0283168, so 100 becomes about 2.83168.
        double reenttovalue = System.Math.Pow(0.3048,3.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// This multiplies by one over the cube used in VolconvEtoM, so the pair reverse each other up
    /// to rounding.
    /// </summary>
    public static double VolconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 1/System.Math.Pow(0.3048,3.0);                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }
    
    // convert gal to l
    public static double VLiqconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 3.785, so 2 becomes 7.57.
        double reenttovalue = 3.785;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor equals 1/3.785, so 7.57 returns to 2 up to rounding.
    /// </summary>
    public static double VLiqconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 0.2642007926023778;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;  
          }
        return rtnval;
      }
    #endregion

    #region (2) Mass Conversion

    // mass lbm to kg
    public static double MconvEtoM(int utype, double len) // Mass, In
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 0.453592, so 10 becomes 4.53592.
        double reenttovalue = 0.453592;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/0.453592, so the 4.53592 from MconvEtoM comes back as 10 up to rounding.
    /// </summary>
    public static double MconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 2.2046244201837775;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;   
          }
        return rtnval;
      }
    #endregion

    #region (3) Area per Length Conversion
    // area per length (in2/ft to m2/m)
    public static double AMconvEtoM(int utype, double len)
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 14.1949, so 2 becomes 28.3898.
        double reenttovalue = 14.1949;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // IP to SI
              rtnval = len*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*reenttovalue;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is the reciprocal of 14.1949, which reverses AMconvEtoM.
    /// </summary>
    public static double AMconvMtoE(int utype, double len)
      { double rtnval = 0.0;
        double defaulttovalue = 0.070447836899168;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = len;
              break;
            case 1:                   // SI to IP
              rtnval = len*defaulttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = len*defaulttovalue;  
              break;
          }
        return rtnval;
      }
    #endregion

    #region (4) Temperature Conversion

    // temperature convert to SI units
    public static double TconvEtoM(int utype, double temp) // Temperature, In
      { double rtnval = 0.0;
        // The literals 5.0/9.0 keep this factor a double; written as 5/9 it would be integer
        // division and equal 0, zeroing every conversion. Modes 1 and 2 subtract 32 before
        // scaling, so 212 becomes 100, 32 becomes 0, and an input of 0 gives about -17.78.
        double reenttovalue = 5.0/9.0;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = temp;
              break;
            case 1:                   // IP to SI
              rtnval = (temp-32.0)*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = (temp-32.0)*reenttovalue;   
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// This reverses TconvEtoM by scaling with 9/5 first and then adding 32, the opposite order to
    /// the forward method, so 100 gives 212 and -40 gives -40. Adding 32 before scaling would give
    /// 237.6 for an input of 100 and break the round trip.
    /// </summary>
    public static double TconvMtoE(int utype, double temp)
      { double rtnval = 0.0;
        double defaulttovalue = 9.0/5.0;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = temp;
              break;
            case 1:                   // SI to IP
              rtnval = (temp*defaulttovalue+32.0);
              break;
            case 2:                   // IP without rounding
              rtnval = (temp*defaulttovalue+32.0);  
              break;    
          }
        return rtnval;
      }
    
    // delta temperature convert to IP units
    public static double DTIconvEtoM(int utype, double temp)
      { double rtnval = 0.0;
        // Despite the EtoM name, modes 1 and 2 multiply by 9/5 with no offset, as the case
        // comments say, so a difference of 10 becomes 18. No 32 is applied because an offset
        // cancels out when two temperatures are subtracted.
        double reenttovalue = 9.0/5.0;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = temp;
              break;
            case 1:                   // SI to IP
              rtnval = temp*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = temp*reenttovalue;  
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// This multiplies by 5/9 with no offset, which reverses DTIconvEtoM, so 18 becomes 10.
    /// </summary>
    public static double DTIconvMtoE(int utype, double temp)
      { double rtnval = 0.0;
        double defaulttovalue = 5.0/9.0;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = temp;
              break;
            case 1:                   // IP to SI
              rtnval = temp*defaulttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = temp*defaulttovalue;  
              break;
          }
        return rtnval;
      }
    
    // delta temperature convert to SI units
    public static double DTconvEtoM(int utype, double temp)
      { double rtnval = 0.0;
        // A temperature difference is scaled by 5/9 without the 32 that TconvEtoM subtracts, so 18
        // becomes 10 and 0 stays 0.
        double reenttovalue = 5.0/9.0;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = temp;
              break;
            case 1:                   // IP to SI
              rtnval = temp*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = temp*reenttovalue;  
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// This multiplies by 9/5 with no offset, so 10 becomes 18. For the same input and mode it
    /// returns the same number as DTIconvEtoM.
    /// </summary>
    public static double DTconvMtoE(int utype, double temp)
      { double rtnval = 0.0;
        double defaulttovalue = 9.0/5.0;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = temp;
              break;
            case 1:                   // SI to IP
              rtnval = temp*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = temp*defaulttovalue;  
              break;  
          }
        return rtnval;
      }
    #endregion

    #region (5) Velocity Conversion
    // lv convert to SI units in large units (feet, meters, etc)
    public static double VconvEtoM(int utype, double vel) // Velocity, In
      { double rtnval = 0.0;
        // The factor is 1/3.28 written as a literal, so 3.28 becomes 1. VconvMtoE multiplies by
        // 3.28 and reverses this.
        double reenttovalue = 0.3048780487804878;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = vel;
              break;
            case 1:                   // IP to SI
              rtnval = vel*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = vel*reenttovalue;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Modes 1 and 2 multiply by 3.28, so 1 becomes 3.28.
    /// </summary>
    public static double VconvMtoE(int utype, double vel)
      { double rtnval = 0.0;
        double defaulttovalue = 3.28;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = vel;
              break;
            case 1:                   // SI to IP
              rtnval = vel*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = vel*defaulttovalue;
              break;  
          }
        return rtnval;
      }
    
    // l/m convert to SI units
    public static double vconvEtoM(int utype, double vel)
      { double rtnval = 0.0;
        // This uses the same factor as LconvEtoM, so for any mode the two methods return identical
        // results: 2 becomes 5.08.
        double reenttovalue = 2.54;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = vel;
              break;
            case 1:                   // IP to SI
              rtnval = vel*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = vel*reenttovalue;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/2.54, matching LconvMtoE, so 5.08 returns about 2.
    /// </summary>
    public static double vconvMtoE(int utype, double vel)
      { double rtnval = 0.0;
        double defaulttovalue = 0.39370078740157477;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = vel;
              break;
            case 1:                   // SI to IP
              rtnval = vel*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = vel*defaulttovalue;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (6) Stress Conversion

    // stress convert to SI units (kilograms force)
    public static double SconvEtoM(int utype, double stress) // Stress, In
      { double rtnval = 0.0;
        // The factor equals 1/14.2303, so SconvMtoE in the same mode reverses it: 14.2303 becomes
        // about 1.
        double reenttovalue = 0.07027258736639425;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = stress;
              break;
            case 1:                   // IP to SI
              rtnval = stress*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = stress*reenttovalue;
              break;  
          }
        return rtnval;
      }
    /// <summary>
    /// Modes 1 and 2 multiply by 14.2303, so 1 becomes 14.2303.
    /// </summary>
    public static double SconvMtoE(int utype, double stress)
      { double rtnval = 0.0;
        double defaulttovalue = 14.2303;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = stress;
              break;
            case 1:                   // SI to IP
              rtnval = stress*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = stress*defaulttovalue;
              break;  
          }
        return rtnval;
      }
    #endregion

    #region (7) Moment Conversion

    // torque convert to SI units (kilograms force)
    public static double MOconvEtoM(int utype, double moment)
      { double rtnval = 0.0;
        // Modes 1 and 2 multiply by 1.154, so 10 becomes 11.54.
        double reenttovalue = 1.154;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = moment;
              break;
            case 1:                   // IP to SI
              rtnval = moment*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = moment*reenttovalue;
              break;  
          }
        return rtnval;
      }
    /// <summary>
    /// The factor equals 1/1.154, which reverses MOconvEtoM, so 11.54 returns 10 up to rounding.
    /// </summary>
    public static double MOconvMtoE(int utype, double moment)
      { double rtnval = 0.0;
        double defaulttovalue = 0.8665511265164645;                   
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = moment;
              break;
            case 1:                   // SI to IP
              rtnval = moment*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = moment*defaulttovalue;
              break;  
          }
        return rtnval;
      }
    #endregion

    #region (8) Heat Loss Conversion

    // heat loss convert to SI units (Watts)
    // Minneapolis 3.153 W/m2 to BTU/hr ft2 // Summer 2.712 W/m2 to BTU/hr ft2 
    public static double HLconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        // Unlike the length methods, modes 1 and 2 use different factors here. Mode 1 multiplies
        // by 3.153 and mode 2 by 2.712, so an input of 10 gives 31.53 or 27.12 depending on the
        // mode. A round trip needs the same mode here and in HLconvMtoE.
        double reenttovalue = 3.153;
        double reenttovalue1 = 2.712;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              // Mode 2 reads the second local, so editing reenttovalue alone changes only mode 1
              // results.
              rtnval = hl*reenttovalue1; 
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// Each mode uses the reciprocal of the matching factor in HLconvEtoM: 1/3.153 for mode 1 and
    /// 1/2.712 for mode 2, so 31.53 in mode 1 and 27.12 in mode 2 both return 10. Converting with
    /// one mode and back with the other leaves a factor of about 1.1626 or its inverse.
    /// </summary>
    public static double HLconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 0.3171582619727244;
        double defaulttovalue1 = 0.3687315634218289;                   
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (9) Heat Tranfer Coefficients
    // heat loss convert to SI units (Joules)
    public static double HTconvEtoM(int utype, double ht)
      { double rtnval = 0.0;
        // Mode 1 multiplies by 1.05506e-3 and mode 2 by 0.252164, so 1000 becomes 1.05506 or
        // 252.164 depending on the mode.
        double reenttovalue = 1.05506e-3;
        double reenttovalue1 = 0.2521640000000000;  
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = ht;
              break;
            case 1:                   // IP to SI
              rtnval = ht*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = ht*reenttovalue1;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Mode 1 uses 1/1.05506e-3 written out and mode 2 uses 1/0.252164. The extra trailing digits
    /// in the mode 2 literal are beyond double precision and do not change the stored value.
    /// </summary>
    public static double HTconvMtoE(int utype, double ht)
      { double rtnval = 0.0;
        double defaulttovalue = 947.8133944988911;   
        double defaulttovalue1 = 1/0.2521640000000000050;                 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = ht;
              break;
            case 1:                   // SI to IP
              rtnval = ht*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = ht*defaulttovalue1;
              break;  
          }
        return rtnval;
      }
    #endregion

    #region (10) Heat Rate Conversion

    // heat loss convert to SI units (Watts)
    public static double HVconvEtoM(int utype, double hr)
      { double rtnval = 0.0;
        // Both locals are 5/9, so modes 1 and 2 return the same result: 9 becomes 5.
        double reenttovalue = 5.0/9.0;
        double reenttovalue1 = 5.0/9.0;  
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hr;
              break;
            case 1:                   // IP to SI
              rtnval = hr*reenttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = hr*reenttovalue1; 
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// 1/(5.0/9.0) evaluates to 1.8 up to rounding, which reverses HVconvEtoM, so 5 becomes 9 in
    /// either mode.
    /// </summary>
    public static double HVconvMtoE(int utype, double hr)
      { double rtnval = 0.0;
        double defaulttovalue = 1/(5.0/9.0) ;   
        double defaulttovalue1 = 1/(5.0/9.0) ;                
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hr;
              break;
            case 1:                   // SI to IP
              rtnval = hr*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = hr*defaulttovalue1;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (11) Power Arregance Conversion
    // heat loss convert to SI units (Watts)
    public static double HRconvEtoM(int utype, double hr)
      { double rtnval = 0.0;
        // Mode 1 multiplies by 0.2931 and mode 2 by 0.252, so 100 becomes 29.31 or 25.2.
        double reenttovalue = 0.2931000;
        double reenttovalue1 = 0.252;  
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hr;
              break;
            case 1:                   // IP to SI
              rtnval = hr*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = hr*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The mode 1 factor is 1/0.2931 and the mode 2 factor is 1/0.252, each reversing the matching
    /// mode of HRconvEtoM: 29.31 in mode 1 and 25.2 in mode 2 both return 100.
    /// </summary>
    public static double HRconvMtoE(int utype, double hr)
      { double rtnval = 0.0;
        double defaulttovalue = 3.4118048447628793;                    
        double defaulttovalue1 = 3.9682539682539684;
        
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hr;
              break;
            case 1:                   // SI to IP
              rtnval = hr*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hr*defaulttovalue1;  
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (12) Heat Flux Conversion
    /// <summary>
    /// Mode 1 multiplies by 1.055056 and mode 2 by 0.252, the same mode 2 factor as HRconvEtoM, so
    /// 10 becomes 10.55056 or 2.52.
    /// </summary>
    public static double HR2convEtoM(int utype, double hr)
      { double rtnval = 0.0;
        double reenttovalue = 1.0550560000000000;
        double reenttovalue1 = 0.252;  
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hr;
              break;
            case 1:                   // IP to SI
              rtnval = hr*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = hr*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factors are 1/1.055056 for mode 1 and 1/0.252 for mode 2, which reverse HR2convEtoM mode
    /// for mode.
    /// </summary>
    public static double HR2convMtoE(int utype, double hr)
      { double rtnval = 0.0;
        double defaulttovalue = 0.9478169879134378;                 
        double defaulttovalue1 = 3.9682539682539684; 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hr;
              break;
            case 1:                   // SI to IP
              rtnval = hr*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hr*defaulttovalue1; 
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (13) Heat Source Conversion

    // heat loss convert to SI units (Watts)
    public static double HSconvEtoM(int utype, double hs)
      { double rtnval = 0.0;
        // Mode 1 multiplies by 0.01135 and mode 2 by 2.7125. The two modes differ by a factor of
        // about 239, so 100 becomes 1.135 or 271.25.
        double reenttovalue = 0.01135;
        double reenttovalue1 = 2.712500;  
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hs;
              break;
            case 1:                   // IP to SI
              rtnval = hs*reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = hs*reenttovalue1;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Mode 1 multiplies by 88.1057..., which is 1/0.01135, and mode 2 by 1/2.7125. So 1.135 in
    /// mode 1 and 271.25 in mode 2 both return 100.
    /// </summary>
    public static double HSconvMtoE(int utype, double hs)
      { double rtnval = 0.0;
        double defaulttovalue = 88.10572687224669;                    
        double defaulttovalue1 = 1/2.7125;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hs;
              break;
            case 1:                   // SI to IP
              rtnval = hs*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hs*defaulttovalue1;
              break;  
          }
        return rtnval;
      }
    #endregion

    #region (14) Conductivity Conversion
    // conductivity convert to SI units
    public static double KconvEtoM(int utype, double k)
      { double rtnval = 0.0;
        // Both locals hold 0.1442278889, so 10 becomes 1.442278889 whichever of modes 1 and 2 is
        // chosen.
        double reenttovalue = 0.1442278889;
        double reenttovalue1 = 0.1442278889;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = k;
              break;
            case 1:                   // IP to SI
              rtnval = k*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = k*reenttovalue1;
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// Modes 1 and 2 share one factor, so their results are identical: 2 becomes about 13.8696.
    /// </summary>
    public static double KconvMtoE(int utype, double k)
      { double rtnval = 0.0;
        double defaulttovalue = 6.934812760055479;                    
        double defaulttovalue1 = 6.934812760055479;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = k;
              break;
            case 1:                   // SI to IP
              rtnval = k*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = k*defaulttovalue1; 
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (15) Conductance Conversion

    // conductance convert to SI units
    public static double K2convEtoM(int utype, double k)
      { double rtnval = 0.0;
        // Both modes multiply by 1.7306, so 10 becomes 17.306.
        double reenttovalue = 1.7306;
        double reenttovalue1 = 1.7306;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = k;
              break;
            case 1:                   // IP to SI
              rtnval = k*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = k*reenttovalue1;
              break;  
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/1.7306 in both modes, so 17.306 returns 10 up to rounding.
    /// </summary>
    public static double K2convMtoE(int utype, double k)
      { double rtnval = 0.0;
        double defaulttovalue = 0.5778342771293193;                    
        double defaulttovalue1 = 0.5778342771293193;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = k;
              break;
            case 1:                   // SI to IP
              rtnval = k*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = k*defaulttovalue1;
              break;
          }
        return rtnval;
      }
    #endregion

    #region (16) Solar Absorption
    
    // hr.ft2/btu to s.m2.C/J
    public static double AlphaconvEtoM(int utype, double alpha)
      { double rtnval = 0.0;
        // Both modes use 0.3048 squared, the factor DAconvEtoM uses, and Math.Pow runs twice on
        // each call to fill the two locals. 10 becomes about 0.929.
        double reenttovalue = System.Math.Pow(0.3048,2.0);
        double reenttovalue1 = System.Math.Pow(0.3048,2.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = alpha;
              break;
            case 1:                   // IP to SI
              rtnval = alpha*reenttovalue; 
              break;  
            case 2:                   // IP without rounding
              rtnval = alpha*reenttovalue1;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Both modes use one over 0.3048 squared, about 10.7639, which matches DAconvMtoE, so 1
    /// becomes about 10.7639.
    /// </summary>
    public static double AlphaconvMtoE(int utype, double alpha)
      { double rtnval = 0.0;
        double defaulttovalue = 1/System.Math.Pow(0.3048,2.0);                    
        double defaulttovalue1 = 1/System.Math.Pow(0.3048,2.0);
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = alpha;
              break;
            case 1:                   // SI to IP
              rtnval = alpha*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = alpha*defaulttovalue1;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (17) Molecular Specific Volume

    /// <summary>
    /// Both modes multiply by 4.88, so 5 becomes 24.4.
    /// </summary>
    public static double MVconvEtoM(int utype, double d)
      { double rtnval = 0.0;
        double reenttovalue = 4.88; 
        double reenttovalue1 = 4.88; 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // IP to SI
              rtnval = d*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = d*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/4.88, which reverses MVconvEtoM, so 24.4 returns 5.
    /// </summary>
    public static double MVconvMtoE(int utype, double d)
      { double rtnval = 0.0;
        double defaulttovalue = 0.20491803278688525;                   
        double defaulttovalue1 = 0.20491803278688525;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // SI to IP
              rtnval = d*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = d*defaulttovalue1;  
              break;
          }
        return rtnval;
      }
    #endregion
    
    #region (18) Density Conversion

    /// <summary>
    /// Unlike the other methods, mode 0 does not return the value unchanged. Mode 0 multiplies by
    /// 1728 and mode 1 by 1/1728, so 2 becomes 3456 in mode 0 and 3456 becomes 2 in mode 1. Mode 2
    /// has no case and returns 0.0, so here the mode selects a direction rather than on or off.
    /// </summary>
    public static double dconvEtoE(int utype, double d)
      { double rtnval = 0.0;
        double reenttovalue = 1728.00;    // area per volume (ft3/ft3 to in2/in3)
        double defaulttovalue = 5.787037037037037037037e-4;   
        switch (utype) 
          {
            case 0:                   // IP to IP
              rtnval = d*reenttovalue;
              break;
            case 1:                   // IP to IP
              rtnval = d*defaulttovalue;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// This has the same shape as dconvEtoE with 1000 and 0.001. Mode 0 scales up (3 becomes 3000),
    /// mode 1 scales down (3000 becomes 3), and mode 2 or any other value returns 0.0.
    /// </summary>
    public static double dconvMtoM(int utype, double d)
      { double rtnval = 0.0;
        double reenttovalue = 1000.00;    // area per volume (m3/m3 to l/l)
        double defaulttovalue = 0.001;   
        switch (utype) 
          {
            case 0:                   // SI to SI
              rtnval = d*reenttovalue;
              break;
            case 1:                   // SI to SI
              rtnval = d*defaulttovalue;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Both modes multiply by 27.679905, so 2 becomes 55.35981.
    /// </summary>
    public static double dconvEtoM(int utype, double d)
      { double rtnval = 0.0;
        double reenttovalue = 27.679905;    // area per volume (lbm/ft3 to kg/m3)
        double reenttovalue1 =27.679905;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // IP to SI
              rtnval = d*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = d*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/27.679905 in both modes, and digits in the literal past double precision are
    /// dropped. 55.35981 returns 2 up to rounding.
    /// </summary>
    public static double dconvMtoE(int utype, double d)
      { double rtnval = 0.0;
        double defaulttovalue = 0.03612729162184624333;                   
        double defaulttovalue1 = 0.03612729162184624333;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // SI to IP
              rtnval = d*defaulttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = d*defaulttovalue1;  
              break;
          }
        return rtnval;
      }
    // specific volume (lb/ft3 to kg/m3)
    public static double DconvEtoM(int utype, double d)
      { double rtnval = 0.0;
        // Both modes multiply by 16.02, so 10 becomes 160.2; the differing numbers of trailing
        // zeros in the two literals give the same double.
        double reenttovalue = 16.0200000;
        double reenttovalue1 = 16.02000000;   
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // IP to SI
              rtnval = d*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = d*reenttovalue1; 
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is 1/16.02 in both modes, so 160.2 returns 10 up to rounding.
    /// </summary>
    public static double DconvMtoE(int utype, double d)
      { double rtnval = 0.0;
        double defaulttovalue = 0.062421972534332085;                   
        double defaulttovalue1 = 0.062421972534332085;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // SI to IP
              rtnval = d*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = d*defaulttovalue1;  
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (19) Specific Volume

    /// <summary>
    /// This uses the factor of DconvMtoE, 1/16.02, so this EtoM method scales down: 16.02 becomes 1
    /// in either mode.
    /// </summary>
    public static double SVconvEtoM(int utype, double d)
      { double rtnval = 0.0;
        double reenttovalue = 0.062421972534332085;                   
        double reenttovalue1 = 0.062421972534332085;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // IP to SI
              rtnval = d*reenttovalue;
              break;   
            // This case is labelled like mode 1 and computes the same product, since both locals
            // are equal.
            case 2:                   // IP to SI
              rtnval = d*reenttovalue1;
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// Modes 1 and 2 multiply by 16.02, the factor DconvEtoM uses, so 1 becomes 16.02, reversing
    /// SVconvEtoM.
    /// </summary>
    public static double SVconvMtoE(int utype, double d)
      { double rtnval = 0.0;
        double defaulttovalue = 16.0200000;    
        double defaulttovalue1 = 16.02000000;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = d;
              break;
            case 1:                   // SI to IP
              rtnval = d*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = d*defaulttovalue1;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (20) Specific Heat Conversion

    // specific heat or entropy (Btu/lb F to kJ/kg K) entropy is (Btu/lb R to kJ/kg K), 
    // Conversions are the same, because 1 R = 1 F and 1 K = 1 C
    public static double CconvEtoM(int utype, double cp)
      { double rtnval = 0.0;
        // Mode 1 multiplies by 4.1868, but mode 2 multiplies by 1.0 and so returns the input
        // unchanged, just like mode 0. An input of 2 gives 8.3736 in mode 1 and 2 in mode 2.
        double reenttovalue = 4.1868000; 
        double reenttovalue1 = 1.0;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = cp;
              break;
            case 1:                   // IP to SI
              rtnval = cp*reenttovalue; 
              break;  
            case 2:                   // IP without rounding
              rtnval = cp*reenttovalue1; 
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Mode 1 multiplies by 1/4.1868 and mode 2 by 1.0, so 8.3736 returns 2 in mode 1, while mode 2
    /// leaves any value as it is.
    /// </summary>
    public static double CconvMtoE(int utype, double cp)
      { double rtnval = 0.0;
        double defaulttovalue = 0.23884589662749595; 
        double defaulttovalue1 = 1.0;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = cp;
              break;
            case 1:                   // SI to IP
              rtnval = cp*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = cp*defaulttovalue1; 
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (21) Heat Transmission Coefficient

    /// <summary>
    /// Mode 1 multiplies by 5.6754 and mode 2 by 4.8816, so 10 gives 56.754 or 48.816.
    /// </summary>
    public static double HTCconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 5.6754;
        double reenttovalue1 = 4.8816000000;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The mode factors are 1/5.6754 and 1/4.8816, each reversing the matching mode of HTCconvEtoM:
    /// 56.754 in mode 1 returns 10.
    /// </summary>
    public static double HTCconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 0.1761990344292913269; 
        double defaulttovalue1 = 0.2048508685676827387; 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Mode 1 multiplies by 18.615312 and mode 2 by about 16.011648. Each is 3.28 times the
    /// HTCconvEtoM factor for the same mode, so this method equals HTCconvEtoM followed by
    /// multiplying by 3.28.
    /// </summary>
    public static double HTCVconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 18.615312;
        double reenttovalue1 = 16.011647999999997;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue; 
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1;
              break; 
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factors are the reciprocals of the HTCVconvEtoM factors, mode for mode: about
    /// 1/18.615312 and 1/16.011648.
    /// </summary>
    public static double HTCVconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 0.05371921781380833; 
        double defaulttovalue1 = 0.06245453309990328; 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;
              break;
          }
        return rtnval;
      }
    #endregion

    #region (22) Pressure Ratio Conversion

    /// <summary>
    /// Both modes multiply by 1/1.1 written as a literal, so 11 becomes 10.
    /// </summary>
    public static double PRconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 0.9090909090909091;
        double reenttovalue1 = 0.9090909090909091;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue; 
              break;
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1; 
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Both modes multiply by 1.1, so 10 becomes 11, reversing PRconvEtoM.
    /// </summary>
    public static double PRconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 1.1;                  
        double defaulttovalue1 = 1.1;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;
              break;
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1; 
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (23) Flow Coefficient

    // Flow Coefficient
    public static double FCconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        // Mode 1 multiplies by 1.163 and mode 2 by 0.277964, so 100 gives 116.3 or 27.7964.
        double reenttovalue = 1.163000000;
        double reenttovalue1 = 0.2779640000000000;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;  
              break;
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factors are 1/1.163 and 1/0.277964. The trailing digits of the mode 2 literal exceed
    /// double precision and are dropped, so it equals 1/0.277964.
    /// </summary>
    public static double FCconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 0.8598452278589853; 
        double defaulttovalue1 = 1/0.2779640000000000050; 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;  
              break;
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;
              break;
          }
        return rtnval;
      }
    #endregion

    #region (24) Pressure Conversion

    /// <summary>
    /// Mode 1 multiplies by 2.326 and mode 2 by 0.5556, so 10 becomes 23.26 or 5.556.
    /// </summary>
    public static double HMconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 2.326000000;
        double reenttovalue1 = 0.5556000000;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue; 
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The reciprocal factors 1/2.326 and 1/0.5556 match HMconvEtoM mode for mode, so 5.556 in mode
    /// 2 returns 10.
    /// </summary>
    public static double HMconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 0.42992261392949266; 
        double defaulttovalue1 = 1.7998560115190785; 
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;  
              break;
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;  
              break;
          }
        return rtnval;
      }
    #endregion

    #region (25) Heat Power Conversion

    // heat loss convert to SI units (Watts)
    public static double HPconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        // Both modes multiply by the reciprocal of 1.341, so 1.341 becomes 1. The two literals
        // 1.341000000 and 1.341 are the same double.
        double reenttovalue = 1.0/1.341000000;
        double reenttovalue1 = 1.0/1.341;  
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1; 
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Both modes multiply by 1.341, which reverses HPconvEtoM, so 1 becomes 1.341.
    /// </summary>
    public static double HPconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue = 1.341000000;   
        double defaulttovalue1 = 1.341000000;                
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1; 
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (26) Pressure Ratio Conversion

    /// <summary>
    /// Modes 1 and 2 add a fixed offset before dividing, so even an input of 0 gives a nonzero
    /// result: 0 becomes 14.6959494/14.50377377, about 1.01325. The parentheses make the addition
    /// happen first; without them only the offset would be divided.
    /// </summary>
    public static double PrGconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 14.50377377;
        double plusvalue = 14.6959494;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              // With an input of 14.50377377 this gives about 2.01325, since the offset adds about
              // 1.01325 to the plain quotient of 1.
              rtnval = (hl+plusvalue)/reenttovalue;            
              break;
            case 2:                   // IP without rounding
              rtnval = (hl+plusvalue)/reenttovalue;
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// This reverses PrGconvEtoM by multiplying first and subtracting the offset last. About
    /// 1.01325 returns to 0, and an input of 1 gives about -0.19218.
    /// </summary>
    public static double PrGconvMtoE(int utype, double hl)
      { double rtnval = 0.0; 
        double reenttovalue = 14.50377377;
        double minvalue = 14.6959494;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP                  
              // Multiplication binds tighter than subtraction, so the offset comes off the scaled
              // value, mirroring the forward method's order.
              rtnval = hl*reenttovalue-minvalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue-minvalue;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (27) Pressure X 10,000 Conversion
    /// <summary>
    /// This works like PrGconvEtoM but the divisor is ten times larger, so results are one tenth as
    /// large: 0 becomes about 0.101325.
    /// </summary>
    public static double PrGPconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 145.0377377;
        double plusvalue = 14.6959494;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = (hl+plusvalue)/reenttovalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = (hl+plusvalue)/reenttovalue;
              break; 
          }
        return rtnval;
      }
    /// <summary>
    /// This multiplies by 145.0377377 and then subtracts the offset, reversing PrGPconvEtoM, so
    /// about 0.101325 returns to 0.
    /// </summary>
    public static double PrGPconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 145.0377377;
        double minvalue = 14.6959494;                    
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP        
              rtnval = hl*reenttovalue-minvalue;
              break;   
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue-minvalue;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (28) Pressure Conversion

    /// <summary>
    /// Modes 1 and 2 multiply by 6.89476 with no offset, so 10 becomes 68.9476 and 0 stays 0.
    /// </summary>
    public static double PrGPAconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 6.89476;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue;
              break; 
          }
        return rtnval;
      }
    /// <summary>
    /// This divides by the same 6.89476 instead of multiplying by a rounded reciprocal, so it
    /// reverses PrGPAconvEtoM up to floating-point rounding: 68.9476 returns 10.
    /// </summary>
    public static double PrGPAconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 6.89476;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP           
              rtnval = hl/reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hl/reenttovalue;
              break; 
          }
        return rtnval;
      }
    

    // pressure embient
    public static double PrEmbAconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        // The factor is 68.9476, ten times that of PrGPAconvEtoM, so 1 becomes 68.9476.
        double reenttovalue =  68.9476;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;
              break;  
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue;
              break;
          }
        return rtnval;
      }
    /// <summary>
    /// Modes 1 and 2 divide by 68.9476, so 68.9476 returns 1.
    /// </summary>
    public static double PrEmbAconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double reenttovalue = 68.9476;                   
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP                
              rtnval = hl/reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hl/reenttovalue;
              break; 
          }
        return rtnval;
      }
    #endregion

    #region (29) Permeability Conversion
    // permeability convert to SI units
    public static double PerAconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        // Both modes multiply by 0.155, and the literals 0.155 and 0.1550 are the same double. 100
        // becomes 15.5.
        double reenttovalue = 0.155;
        double reenttovalue1 = 0.1550;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI
              rtnval = hl*reenttovalue;  
              break;
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// Both modes multiply by 6.4516 and the two literals are equal, so 1 becomes 6.4516 in mode 1
    /// or 2.
    /// </summary>
    public static double PerAconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue =6.451600000;
        double defaulttovalue1 = 6.4516000000;                   
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;  
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;  
              break;
          }
        return rtnval;
      }
    #endregion

    #region (30) Water Use Ratio Area Conversion
    // water use ratio area
    public static double WPUAconvEtoM(int utype, double hl)
      { double rtnval = 0.0;
        // Both modes multiply by 0.070306957829636, so 100 becomes about 7.0307.
        double reenttovalue = 0.070306957829636;
        double reenttovalue1 = 0.070306957829636;
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // IP to SI (between flow area)
              rtnval = hl*reenttovalue;
              break; 
            case 2:                   // IP without rounding
              rtnval = hl*reenttovalue1;  
              break;
          }
        return rtnval;
      }
    
    /// <summary>
    /// The factor is the reciprocal of the WPUAconvEtoM factor, about 14.2233, in both modes, so
    /// about 7.0307 returns 100.
    /// </summary>
    public static double WPUAconvMtoE(int utype, double hl)
      { double rtnval = 0.0;
        double defaulttovalue =14.223343334284861;  
        double defaulttovalue1 = 14.223343334284861;                   
        switch (utype) 
          {
            case 0:                   // no conversion
              rtnval = hl;
              break;
            case 1:                   // SI to IP
              rtnval = hl*defaulttovalue;  
              break;
            case 2:                   // IP without rounding
              rtnval = hl*defaulttovalue1;  
              break; 
          }
        return rtnval;
      }
    #endregion
} // end Units class
}
