/*
 * Gives static estimates for heating a part in gas. It sizes the part (mass, surface area and a
 * 3·volume/area length) and reads gas conductivity, viscosity and Prandtl number from five-point
 * tables. From those it builds Reynolds and Nusselt numbers, convective coefficients and a
 * linearised radiation coefficient, then Biot numbers. These feed either the lumped solution
 * (calc_htimeLM, calc_theta_LM) or one- and six-term series solutions whose eigenvalues come from
 * Biot-keyed tables through interpolate. Each method uses only its arguments and the public static
 * gas tables at the bottom, so writing to those arrays changes every later property lookup.
 */
using System;

/// <summary>
/// Every member is static and the class keeps no instance state, so methods can be called in any
/// order.
/// </summary>
public class ThermalCalculator {
	// Helper functions
	public static double Avg(double x, double y) {
		// Arithmetic mean; the radiation methods use it to reduce an initial and a final part
		// temperature to one surface temperature.
		double result;
		result = (x + y) / 2.0;
		return result;
	}

	// Calculations for rectangular geometries
	public static double CalcRectMass(double dens, double length, double width, double thick) {
		double result;
		// Density times block volume, in whatever consistent units the caller supplies.
		result = dens * length * width * thick;
		return result;
	}
	/// <summary>
	/// Returns 3·volume/surface area. For a 1 × 1 × 1 block the volume is 1 and the area 2·(1+1+1)
	/// = 6, so the result is 0.5, half the thickness. For a very thin plate the area is about
	/// 2·length·width and the result approaches 1.5 × thick.
	/// </summary>
	public static double CalcRectRv(double length, double width, double thick) {
		double result = 0.0;
		double volume = length * width * thick;
		double area = 2.0 * (length * width + thick * width + length * thick);
		result = 3.0 * volume / area;
		return result;
	}

	// Calculations for annular geometries
	public static double CalcAnCylMass(double dens, double length, double dout, double din) {
		double result;
		// Annulus cross-section π(dout² − din²)/4 times length and density; din of 0 gives the
		// same mass as CalcCylMass.
		result = dens * Math.PI * length * (Math.Pow(dout, 2.0) - Math.Pow(din, 2.0)) / 4.0;
		return result;
	}
	/// <summary>
	/// Same 3·V/A rule as CalcRectRv. The area counts both annular end faces plus the outer and
	/// inner curved surfaces, because π(dout + din)·length equals π·dout·length + π·din·length.
	/// </summary>
	public static double CalcAnCylRv(double length, double dout, double din) {
		double result = 0.0;
		double volume = Math.PI * length * (Math.Pow(dout, 2.0) - Math.Pow(din, 2.0)) / 4.0;
		double area = Math.PI * (Math.Pow(dout, 2.0) - Math.Pow(din, 2.0)) / 2.0 + Math.PI * (dout + din) * length;
		result = 3.0 * volume / area;
		return result;
	}

	// Calculations for cylindrical geometries
	public static double CalcCylMass(double dens, double length, double dia) {
		double result;
		// Solid cylinder volume π·dia²/4·length times density.
		result = dens * Math.PI * length * Math.Pow(dia, 2.0) / 4.0;
		return result;
	}
	/// <summary>
	/// Solid cylinder with both end caps in the area. With dia 2 and length 2 the volume is 2π and
	/// the area 2π + 4π = 6π, so the result is 1.0.
	/// </summary>
	public static double CalcCylRv(double length, double dia) {
		double result = 0.0;
		double volume = Math.PI * length * Math.Pow(dia, 2.0) / 4.0;
		double area = Math.PI * Math.Pow(dia, 2.0) / 2.0 + Math.PI * dia * length;
		result = 3.0 * volume / area;
		return result;
	}

	// Calculations for spherical geometries
	public static double CalcSphMass(double dens, double dia) {
		double result;
		// π·dia³/6 is the sphere volume; dia 2 gives about 4.19 times dens.
		result = dens * Math.PI * Math.Pow(dia, 3.0) / 6.0;
		return result;
	}
	/// <summary>
	/// For a sphere 3·V/A reduces to dia/2. With dia 2 the volume is 4π/3 and the area 4π, giving
	/// 1.0.
	/// </summary>
	public static double CalcSphRv(double dia) {
		double result = 0;
		double volume = Math.PI * Math.Pow(dia, 3.0) / 6.0;
		double area = Math.PI * Math.Pow(dia, 2.0);
		result = 3.0 * volume / area;
		return result;
	}

	// Calculations for undefined shapes
	public static double CalcUndShpRv(double volume, double area) {
		double result = 0;
		// For shapes with no formula the caller supplies volume and area; an area of 0 yields
		// infinity or NaN through double division.
		result = 3.0 * volume / area;
		return result;
	}

	// Calculations for area/volumes
	public static double CalcRectArea(double length, double width, double thick) {
		double result;
		// The Area methods repeat the denominators used inside the matching Rv methods, so a
		// caller can get the surface area separately for CalcBeta or calc_theta_LM.
		result = 2.0 * (length * width + thick * width + length * thick);
		return result;
	}
	/// <summary>
	/// Includes both end caps, like CalcCylRv.
	/// </summary>
	public static double CalcCylArea(double length, double dia) {
		double result;
		result = Math.PI * Math.Pow(dia, 2.0) / 2.0 + Math.PI * dia * length;
		return result;
	}
	public static double CalcAnCylArea(double length, double dout, double din) {
		double result;
		result = Math.PI * (Math.Pow(dout, 2.0) - Math.Pow(din, 2.0)) / 2.0 + Math.PI * (dout + din) * length;
		return result;
	}
	public static double CalcSphArea(double dia) {
		double result;
		result = Math.PI * Math.Pow(dia, 2.0);
		return result;
	}

	// Thermodynamic calcs
	public static double CalcLMTD(double Ti, double Tf, double Ft) {
		double lmtd;
		double DT1;
		double DT2;
		// DT1 is the gap between gas temperature Ft and the final part temperature, and DT2 is the
		// gap to the initial one. With Ft 1000, Ti 100 and Tf 800, DT1 is 200 and DT2 is 900, so
		// lmtd = (200 − 900)/ln(200/900) = −700/−1.504 ≈ 465.
		DT1 = Ft - Tf;
		DT2 = Ft - Ti;
		// Either gap being zero would put ln(0) or a zero divisor into the formula, so 0 is
		// returned instead.
		if (DT1 == 0.0) {
			lmtd = 0;
		} else if (DT2 == 0.0) {
			lmtd = 0;
		} else if (DT2 == DT1) {
			lmtd = DT1;
		} else {
			// Both gaps must share a sign; otherwise DT1/DT2 is negative and Math.Log returns NaN.
			lmtd = (DT1 - DT2) / Math.Log(DT1 / DT2);
		}
		return lmtd;
	}

	// Thermophysical gas properties - based on British units
	public static double GasProp_kg(int gtype, double atemp) {
		double result = 0;
		// Each case interpolates a five-point table against Temp_Air (500 to 2500 in steps of 500)
		// and clamps to the end values outside that range. For air at 750 this gives 0.0246 +
		// (0.0329 − 0.0246)·250/500 ≈ 0.02875. A gtype outside 0 to 7 matches no case and returns
		// 0.
		switch(gtype) {
			case 0:
				// Air
				result = interpolate(Temp_Air, Cond_Air, 5, atemp);
				break;
			case 1:
				// Hydrogen
				result = interpolate(Temp_Air, Cond_Hyd, 5, atemp);
				break;
			case 2:
				// Nitrogen
				result = interpolate(Temp_Air, Cond_Nit, 5, atemp);
				break;
			case 3:
				// Argon
				result = interpolate(Temp_Air, Cond_Arg, 5, atemp);
				break;
			case 4:
				// Pyrolysis -1
				result = 0.4 * interpolate(Temp_Air, Cond_Hyd, 5, atemp) + 0.4 * interpolate(Temp_Air, Cond_Nit, 5, atemp) + 0.2 * interpolate(Temp_Air, Cond_CO, 5, atemp);
				break;
			case 5:
				// Pyrolysis -2
				result = 0.15 * interpolate(Temp_Air, Cond_Hyd, 5, atemp) + 0.82 * interpolate(Temp_Air, Cond_Nit, 5, atemp) + 0.03 * interpolate(Temp_Air, Cond_H2O, 5, atemp);
				break;
			case 6:
				// Pyrolysis -2
				result = 0.04 * interpolate(Temp_Air, Cond_Hyd, 5, atemp) + 0.8 * interpolate(Temp_Air, Cond_Nit, 5, atemp) + 0.03 * interpolate(Temp_Air, Cond_CO, 5, atemp) + 0.13 * interpolate(Temp_Air, Cond_CO2, 5, atemp);
				break;
			case 7:
				// Methane
				result = 0.75 * interpolate(Temp_Air, Cond_Hyd, 5, atemp) + 0.25 * interpolate(Temp_Air, Cond_Nit, 5, atemp);
				break;
		}
		return result;
	}
	/// <summary>
	/// Same dispatch and weights as GasProp_kg, applied to the viscosity tables. A 0 from an
	/// unknown gtype becomes a divisor in CalcReN, CalcHconv and Calchconv2.
	/// </summary>
	public static double GasProp_mug(int gtype, double atemp) {
		double result = 0;
		switch(gtype) {
			case 0:
				// Air
				result = interpolate(Temp_Air, Visc_Air, 5, atemp);
				break;
			case 1:
				// Hydrogen
				result = interpolate(Temp_Air, Visc_Hyd, 5, atemp);
				break;
			case 2:
				// Nitrogen
				result = interpolate(Temp_Air, Visc_Nit, 5, atemp);
				break;
			case 3:
				// Argon
				result = interpolate(Temp_Air, Visc_Arg, 5, atemp);
				break;
			case 4:
				// Pyrolysis -1
				result = 0.4 * interpolate(Temp_Air, Visc_Hyd, 5, atemp) + 0.4 * interpolate(Temp_Air, Visc_Nit, 5, atemp) + 0.2 * interpolate(Temp_Air, Visc_CO, 5, atemp);
				break;
			case 5:
				// Pyrolysis -2
				result = 0.15 * interpolate(Temp_Air, Visc_Hyd, 5, atemp) + 0.82 * interpolate(Temp_Air, Visc_Nit, 5, atemp) + 0.03 * interpolate(Temp_Air, Visc_H2O, 5, atemp);
				break;
			case 6:
				// Pyrolysis -2
				result = 0.04 * interpolate(Temp_Air, Visc_Hyd, 5, atemp) + 0.8 * interpolate(Temp_Air, Visc_Nit, 5, atemp) + 0.03 * interpolate(Temp_Air, Visc_CO, 5, atemp) + 0.13 * interpolate(Temp_Air, Visc_CO2, 5, atemp);
				break;
			case 7:
				// Methane
				result = 0.75 * interpolate(Temp_Air, Visc_Hyd, 5, atemp) + 0.25 * interpolate(Temp_Air, Visc_Nit, 5, atemp);
				break;
		}
		return result;
	}
	/// <summary>
	/// Same dispatch and weights applied to the Prandtl tables. A 0 here makes both Nusselt
	/// branches return 0 rather than fail.
	/// </summary>
	public static double GasProp_prg(int gtype, double atemp) {
		double result = 0;
		switch(gtype) {
			case 0:
				// Air
				result = interpolate(Temp_Air, Pran_Air, 5, atemp);
				break;
			case 1:
				// Hydrogen
				result = interpolate(Temp_Air, Pran_Hyd, 5, atemp);
				break;
			case 2:
				// Nitrogen
				result = interpolate(Temp_Air, Pran_Nit, 5, atemp);
				break;
			case 3:
				// Argon
				result = interpolate(Temp_Air, Pran_Arg, 5, atemp);
				break;
			case 4:
				// Pyrolysis -1
				result = 0.4 * interpolate(Temp_Air, Pran_Hyd, 5, atemp) + 0.4 * interpolate(Temp_Air, Pran_Nit, 5, atemp) + 0.2 * interpolate(Temp_Air, Pran_CO, 5, atemp);
				break;
			case 5:
				// Pyrolysis -2
				result = 0.15 * interpolate(Temp_Air, Pran_Hyd, 5, atemp) + 0.82 * interpolate(Temp_Air, Pran_Nit, 5, atemp) + 0.03 * interpolate(Temp_Air, Pran_H2O, 5, atemp);
				break;
			case 6:
				// Pyrolysis -2
				result = 0.04 * interpolate(Temp_Air, Pran_Hyd, 5, atemp) + 0.8 * interpolate(Temp_Air, Pran_Nit, 5, atemp) + 0.03 * interpolate(Temp_Air, Pran_CO, 5, atemp) + 0.13 * interpolate(Temp_Air, Pran_CO2, 5, atemp);
				break;
			case 7:
				// Methane
				result = 0.75 * interpolate(Temp_Air, Pran_Hyd, 5, atemp) + 0.25 * interpolate(Temp_Air, Pran_Nit, 5, atemp);
				break;
		}
		return result;
	}

	// Calculation of Reynolds and Nusselt Numbers for Gas Flow
	// Reynolds Number Calc
	public static double CalcReN(int gtype, double gvel, double atemp, double len) {
		double reN;
		double mug;
		mug = GasProp_mug(gtype, atemp);
		// Viscosity is read at atemp. Every viscosity table rises with temperature, so the same
		// velocity and length give a lower Reynolds number at a hotter film.
		reN = 60.0 * gvel * len / mug;
		return reN;
	}
	// Nusselt Number Cal using Prandtl Number
	public static double CalcNuN(int gtype, double atemp, double Re) {
		double nuN = 0;
		double PrN;
		PrN = GasProp_prg(gtype, atemp);
		// Below 200000 this uses the laminar form 0.664·Pr^0.333·Re^0.5; at or above it uses the
		// second form with the 9200 offset. CalcHconv and Calchconv2 apply the same split through
		// CALC_HTX_COEFF_L and CALC_HTX_COEFF_T.
		if (Re < 200000.0) {
			nuN = 0.664 * Math.Pow(PrN, 0.333) * Math.Pow(Re, 0.5);
		} else {
			nuN = 0.036 * Math.Pow(PrN, 0.43) * (Math.Pow(Re, 0.8) - 9200.0);
		}
		return nuN;
	}

	// Nusselt Number Calc for jets (round)
	public static double CalcNuNJetRound(int gtype, double atemp, double Re, double f, double hdRatio) {
		double prN = GasProp_prg(gtype, atemp);
		double c;
		double f1;
		double f2;
		// x is √f, where f is the nozzle area fraction from CalcHconvJet, and hdRatio is height
		// over diameter. f1 = (1 + (x·hdRatio/0.6)^6)^−0.05 shrinks as hdRatio grows. f2 turns
		// zero or negative once x reaches 1/2.2, that is, f above about 0.207. With f 0.04 and
		// hdRatio 6, x is 0.2 and z is 2, so f1 = 65^−0.05 ≈ 0.81 and f2 = 0.2·0.56/1 = 0.112.
		double x = Math.Pow(f, 0.5);
		double y = hdRatio / 0.6;
		double z = x * y;
		f1 = Math.Pow(1.0 + Math.Pow(z, 6.0), -0.05);
		f2 = x * (1.0 - 2.2 * x) / (1.0 + 0.2 * (hdRatio - 6.0) * x);
		// Nu = f1·f2·Pr^0.42·Re^0.67; in the example above f1·f2 ≈ 0.091.
		c = f1 * f2 * Math.Pow(prN, 0.42) * Math.Pow(Re, 0.67);
		return c;
	}
	// Nusselt Number Calc for jets (slot)
	public static double CalcNuNJetSlot(int gtype, double atemp, double Re, double f, double f0, double hdRatio) {
		double prN = GasProp_prg(gtype, atemp);
		double c;
		double f1;
		double f2;
		// slot correlation on the hydraulic diameter, twice the width: Re doubled, Nu halved back to the width
		f1 = 2.0 / 3.0 * Math.Pow(f0, 0.75);
		// f/f0 + f0/f is never below 2 and equals 2 only when f equals f0, so for a fixed Re this
		// term, and with it Nu, peaks there. With f = f0 and Re 1000, f2 = 4000/2 = 2000.
		f2 = 2.0 * (2.0 * Re) / (f / f0 + f0 / f);
		c = 0.5 * f1 * Math.Pow(f2, 0.67) * Math.Pow(prN, 0.42);
		return c;
	}
	// Heat Transfer Coefficient
	public static double Calchconv(int gtype, double atemp, double Nu, double len) {
		double hconv = 0;
		double Kg;
		Kg = GasProp_kg(gtype, atemp);
		// h = k·Nu/len. len must be the same length the Reynolds and Nusselt numbers were built
		// on; CalcHconvJet passes intoft(dia) to both.
		hconv = Kg / len * Nu;
		return hconv;
	}
	// Heat Transfer Coefficient for auto calculated Sliding Film temp
	public static double CalcHconv(int gtype, double gvel, double gtemp, double itemp, double ftemp, double len) {
		double hconv = 0;
		// Subtracting the log-mean difference from the gas temperature gives one property
		// temperature between part and gas. With the CalcLMTD example (gas 1000, part heated from
		// 100 to 800), atemp ≈ 1000 − 465 = 535. If itemp or ftemp equals gtemp, CalcLMTD returns
		// 0 and properties are read at the gas temperature.
		double tdiff = CalcLMTD(itemp, ftemp, gtemp);
		double atemp = gtemp - tdiff;
		double Kg;
		Kg = GasProp_kg(gtype, atemp);
		double mug;
		mug = GasProp_mug(gtype, atemp);
		double prg;
		prg = GasProp_prg(gtype, atemp);
		// Same Reynolds expression as CalcReN, written inline so that mug is read once at atemp;
		// the 200000 switch matches CalcNuN.
		double curReN = 60.0 * gvel * len / mug;
		if (curReN < 200000.0) {
			hconv = CALC_HTX_COEFF_L(Kg, len, prg, curReN);
		} else {
			hconv = CALC_HTX_COEFF_T(Kg, len, prg, curReN);
		}
		return hconv;
	}
	// Heat Transfer Coefficient for manual Film temp
	public static double Calchconv2(int gtype, double gvel, double gtemp, double len) {
		double hconv = 0;
		double Kg;
		// Properties are read at gtemp exactly as given, with no film correction; the rest matches
		// CalcHconv.
		Kg = GasProp_kg(gtype, gtemp);
		double mug;
		mug = GasProp_mug(gtype, gtemp);
		double prg;
		prg = GasProp_prg(gtype, gtemp);
		double curReN = 60.0 * gvel * len / mug;
		if (curReN < 200000.0) {
			hconv = CALC_HTX_COEFF_L(Kg, len, prg, curReN);
		} else {
			hconv = CALC_HTX_COEFF_T(Kg, len, prg, curReN);
		}
		return hconv;
	}

	// Heat Transfer Coefficient for jet impingement cooling
	public static double CalcHconvJet(int gtype, double gvel, double gtemp, double itemp, double ftemp, double dia, double space, double height, int jettype) {
		double hconv = 0;
		// Same film temperature as CalcHconv. dia, space and height share one unit so their ratios
		// are unit-free, while Reynolds and h use dia converted from inches to feet by intoft.
		double tdiff = CalcLMTD(itemp, ftemp, gtemp);
		double atemp = gtemp - tdiff;
		double f = 0.0;
		double f0 = 0.0;
		double hdRatio = height / dia;
		double curNuN = 0.0;
		double curReN = CalcReN(gtype, gvel, atemp, intoft(dia));
		// jettype 1 selects the round-jet correlation and 2 the slot one; any other value leaves
		// curNuN at 0, so the method returns 0.
		if (jettype == 1) {
			// Round jet
			f = Math.PI / 4.0 * Math.Pow(dia, 2.0) / Math.Pow(space, 2.0);
			curNuN = CalcNuNJetRound(gtype, atemp, curReN, f, hdRatio);
		} else if (jettype == 2) {
			// Slot jet
			f = dia / space;
			f0 = Math.Pow(60.0 + 4.0 * Math.Pow(height / (2.0 * dia) - 2.0, 2.0), -0.5);
			curNuN = CalcNuNJetSlot(gtype, atemp, curReN, f, f0, hdRatio);
		}
		// Using intoft(dia) here as well keeps h = k·Nu/L on the same length as the Reynolds
		// number.
		hconv = Calchconv(gtype, atemp, curNuN, intoft(dia));
		return hconv;
	}
	public static double CALC_HTX_COEFF_L(double Cond, double Dim, double PrNum, double ReNum) {
		double htc = 0;
		// Equal to CalcNuN's first branch times k/L. With k 0.03, L 1, Pr 0.7 and Re 10000:
		// 0.664·0.03·0.888·100 ≈ 1.77.
		htc = 0.664 * (Cond / Dim) * Math.Pow(PrNum, 0.333) * Math.Pow(ReNum, 0.5);
		return htc;
	}
	public static double CALC_HTX_COEFF_T(double Cond, double Dim, double PrNum, double ReNum) {
		double htc = 0;
		// Equal to CalcNuN's second branch times k/L. At Re 200000, Re^0.8 is about 17400, so the
		// bracket stays positive when CalcHconv picks this branch. Called directly below about
		// 90000, the bracket goes negative.
		htc = 0.036 * (Cond / Dim) * Math.Pow(PrNum, 0.43) * (Math.Pow(ReNum, 0.8) - 9200.0);
		return htc;
	}

	// Heat Transfer Radiation - based on Fahrenheit units
	public static double Calchrad(int mtype, double em, double itemp, double ftemp, double gtemp) {
		double[] Ct1;
		double[] Ct2;
		double Tktemp;
		double Tsktemp;
		Ct1 = new double[] {460.0, 273.0};
		Ct2 = new double[] {1.714E-09, 5.6697E-08};
		// Linearised radiation coefficient em·σ·(Tg² + Ts²)(Tg + Ts), with Ct2[0] in the σ role.
		// Temperatures are made absolute by adding 460 to the Fahrenheit values, and Ts is the
		// mean of itemp and ftemp. With em 1, gas at 1540 and surface at 540 (2000 and 1000
		// absolute): 1.714e−9·5e6·3000 ≈ 25.7.
		Tktemp = gtemp + Ct1[0];
		Tsktemp = Avg(itemp, ftemp) + Ct1[0];
		return em * Ct2[0] * (Math.Pow(Tktemp, 2.0) + Math.Pow(Tsktemp, 2.0)) * (Tktemp + Tsktemp);
	}
	/// <summary>
	/// Same linearised formula, but the part temperature is used directly instead of averaged, and
	/// sf takes the place of the emissivity.
	/// </summary>
	public static double Calchrad2(double sf, double parttemp, double furntemp) {
		double hrad = 0;
		double[] Ct1;
		double[] Ct2;
		double Tktemp;
		double Tsktemp;
		Ct1 = new double[] {460.0, 273.0};
		Ct2 = new double[] {1.714E-09, 5.6697E-08};
		Tktemp = furntemp + Ct1[0];
		Tsktemp = parttemp + Ct1[0];
		hrad = sf * Ct2[0] * (Math.Pow(Tktemp, 2.0) + Math.Pow(Tsktemp, 2.0)) * (Tktemp + Tsktemp);
		return hrad;
	}
	/// <summary>
	/// Gives the same result as Calchrad for the same em, itemp, ftemp and gtemp, with the
	/// constants held as scalars.
	/// </summary>
	public static double CalcHrad(double em, double itemp, double ftemp, double gtemp) {
		double Ct1 = 460;
		double Ct2 = 1.714E-09;
		double Tktemp, Tsktemp;
		Tktemp = gtemp + Ct1;
		Tsktemp = Avg(itemp, ftemp) + Ct1;
		return em * Ct2 * (Math.Pow(Tktemp, 2.0) + Math.Pow(Tsktemp, 2.0)) * (Tktemp + Tsktemp);
	}

	// Biot Modulus Estimation
	public static double CalcBiotR(double km, double htot, double len) {
		double result;
		// Biot number h·len/km. With h 10, len 0.5 and km 20 the result is 0.25; km of 0 gives
		// infinity.
		result = htot * len / km;
		return result;
	}
	/// <summary>
	/// Same formula as CalcBiotR.
	/// </summary>
	public static double CalcBiotX(double km, double htot, double len) {
		double result;
		result = htot * len / km;
		return result;
	}
	public static double CalcBiotY(double km, double htot, double len) {
		double result;
		result = htot * len / km;
		return result;
	}
	public static double CalcBiotZ(double km, double htot, double len) {
		double result;
		result = htot * len / km;
		return result;
	}

	// Unit conversions for length
	public static double ConvL(int utype, double len) {
		double[] uFac;
		double uVal;
		uFac = new double[] {12.0, 30.48};
		// utype 0 divides by 12 and utype 1 by 30.48, so 24 with utype 0 gives 2. Any other index
		// throws IndexOutOfRangeException.
		uVal = uFac[utype];
		return len / uVal;
	}
	// convert input inches to feet
	public static double intoft(double len) {
		// Inches to feet, so 6 gives 0.5; CalcHconvJet relies on this for the jet diameter.
		double ftFac = 12;
		return len / ftFac;
	}

	// Thermal variable calculations
	public static double kcalc(int mtype, double T, double[,] mat_k) {
		// Linear in T using row mtype of mat_k, with column 0 as intercept and column 1 as slope.
		// A row {20, 0.01} at T 500 gives 25. mtype must be a valid row and the array needs at
		// least two columns.
		double kv = mat_k[mtype, 0] + mat_k[mtype, 1] * T;
		return kv;
	}
	public static double kcalcn(double T, double a0, double a1) {
		// Same linear law, with the coefficients passed in instead of read from a table.
		double kv = a0 + a1 * T;
		return kv;
	}
	public static double cpcalc(int mtype, double T, double[,] mat_cp) {
		// Same as kcalc, applied to a specific-heat table.
		double kv = mat_cp[mtype, 0] + mat_cp[mtype, 1] * T;
		return kv;
	}
	public static double cpcalcn(double T, double a0, double a1) {
		double kv = a0 + a1 * T;
		return kv;
	}

	// Estimate Convection Geometry Factors
	// CalcLamda
	public static double CalcLamda(int index, double biot) {
		// Index 1, 2 or 3 picks Bv1, Bv2 or Bv3; any other index returns 0, and Biot outside 0.01
		// to 100 clamps to the end entries. Bv1 matches calc_theta_rct's first roots (0.8603 at
		// Biot 1) and Bv2 matches calc_theta_cyl's (1.2558). Bv3 matches calc_theta_sph's roots
		// read at biot − 1 (1.5708 at Biot 1). Biot 0.15 with index 1 gives 0.3111 + 0.1217·0.5 ≈
		// 0.372.
		double[] Bx = {0.01, 0.02, 0.04, 0.06, 0.08, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0, 10.0, 20.0, 30.0, 40.0, 50.0, 100};
		double[] Bv1 = {0.0998, 0.141, 0.1987, 0.2425, 0.2791, 0.3111, 0.4328, 0.5218, 0.5932, 0.6533, 0.7051, 0.7506, 0.791, 0.8274, 0.8603, 1.0769, 1.1925, 1.2646, 1.3138, 1.3496, 1.3766, 1.3978, 1.4149, 1.4289, 1.4961, 1.5202, 1.5325, 1.54, 1.5552};
		double[] Bv2 = {0.1412, 0.1995, 0.2814, 0.3438, 0.396, 0.4417, 0.617, 0.7465, 0.8516, 0.9408, 1.0184, 1.0873, 1.149, 1.2048, 1.2558, 1.5995, 1.7887, 1.9081, 1.9898, 2.049, 2.0937, 2.1286, 2.1566, 2.1795, 2.288, 2.3261, 2.3455, 2.3572, 2.3809};
		double[] Bv3 = {0.173, 0.2445, 0.345, 0.4217, 0.486, 0.5423, 0.7593, 0.9208, 1.0528, 1.1656, 1.2644, 1.3525, 1.432, 1.5044, 1.5708, 2.0288, 2.2889, 2.4556, 2.5704, 2.6537, 2.7165, 2.7654, 2.8044, 2.8363, 2.9857, 3.0372, 3.0632, 3.0788, 3.1102};
		double bFac = 0.0;
		switch(index) {
			case 1:
				bFac = interpolate(Bx, Bv1, 29, biot);
				break;
			case 2:
				bFac = interpolate(Bx, Bv2, 29, biot);
				break;
			case 3:
				bFac = interpolate(Bx, Bv3, 29, biot);
				break;
		}
		return bFac;
	}
	// CalcC1
	public static double CalcC1(int index, double biot) {
		// Uses the same Biot axis and index rule as CalcLamda. Each row starts near 1 and rises
		// toward 1.2731, 1.6015 or 1.999. In calc_htime and calc_theta, cx multiplies
		// exp(−lmx²·Fo), the pairing these two tables fill for the same index and Biot.
		double[] Bx = {0.01, 0.02, 0.04, 0.06, 0.08, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0, 10.0, 20.0, 30.0, 40.0, 50.0, 100};
		double[] Bv1 = {1.0017, 1.0033, 1.0066, 1.0098, 1.013, 1.0161, 1.0311, 1.045, 1.058, 1.0701, 1.0814, 1.0918, 1.1016, 1.1107, 1.1191, 1.1785, 1.2102, 1.2287, 1.2403, 1.2479, 1.2532, 1.257, 1.2598, 1.262, 1.2699, 1.2711, 1.2723, 1.2727, 1.2731};
		double[] Bv2 = {1.0025, 1.005, 1.0099, 1.0148, 1.0197, 1.0246, 1.0483, 1.0712, 1.0931, 1.1143, 1.1345, 1.1539, 1.1724, 1.1902, 1.2071, 1.3384, 1.4191, 1.4698, 1.5029, 1.5253, 1.5411, 1.5526, 1.5611, 1.5677, 1.5919, 1.5973, 1.5993, 1.6002, 1.6015};
		double[] Bv3 = {1.003, 1.006, 1.012, 1.0179, 1.0239, 1.0298, 1.0592, 1.088, 1.1164, 1.1441, 1.1713, 1.1978, 1.2236, 1.2488, 1.2732, 1.4793, 1.6227, 1.7202, 1.787, 1.8338, 1.8673, 1.892, 1.9106, 1.9249, 1.9781, 1.9898, 1.9942, 1.9962, 1.999};
		double bFac = 0.0;
		switch(index) {
			case 1:
				bFac = interpolate(Bx, Bv1, 29, biot);
				break;
			case 2:
				bFac = interpolate(Bx, Bv2, 29, biot);
				break;
			case 3:
				bFac = interpolate(Bx, Bv3, 29, biot);
				break;
		}
		return bFac;
	}

	// Main CA calculations
	// Target calculations
	public static double CalcTargTheta(double itemp, double ftemp, double gtemp) {
		// With initial 100, final 800 and gas 1000 this gives −200/−900 ≈ 0.222. The value is 1
		// when ftemp equals itemp and falls toward 0 as ftemp nears the gas temperature. itemp
		// equal to gtemp divides by zero.
		return (ftemp - gtemp) / (itemp - gtemp);
	}
	// Common calculations
	public static double CalcAlpha(double k, double c, double d) {
		// Thermal diffusivity k/(c·d) from conductivity, specific heat and density.
		return k / (c * d);
	}
	// Beta calc
	public static double CalcBeta(double spheat, double mass, double area, double htot) {
		double result = 0;
		// h·A/(cp·m), the rate constant of the lumped solution. calc_htimeLM divides by it, and
		// calc_theta_LM rebuilds its reciprocal from the same four inputs.
		result = htot * area / (spheat * mass);
		return result;
	}
	// Time calc using Large Biot Number (lumped method)
	public static double calc_htimeLM(double beta, double tht) {
		double result;
		double SecPMin = 144;
		double sMin = 60;
		// Inverts θ = exp(−β·t/(144·60)) to t = −ln θ·8640/β. With θ 0.222 (−ln θ ≈ 1.504) and β
		// 10, t ≈ 1300. θ of 1 gives 0, θ of 0 gives infinity and a negative θ gives NaN.
		result = (-Math.Log(tht) * SecPMin * sMin) / beta;
		return result;
	}
	// Time calc using small Biot Number (others)
	public static double calc_htime(double a, double tht, double lx, double cx, double lmx) {
		double cval;
		double hval;
		// An lx of 0 returns the fixed value 1.00E+07 instead of the 0 the formula would give.
		if (lx == 0) {
			hval = 1.00E+07;
			cval = 0;
		} else {
			// Inverts the one-term series θ = cx·exp(−lmx²·Fo): Fo = −ln(θ/cx)/lmx², then time =
			// 60·Fo·lx²/a, the reverse of calc_theta. With θ 0.222, cx 1.1191, lmx 0.8603, lx 1
			// and a 1: Fo = 1.618/0.740 ≈ 2.19 and time ≈ 131.
			cval = -Math.Log(tht / cx) / Math.Pow(lmx, 2.0);
			hval = 60 * cval * Math.Pow(lx, 2.0) / a;
		}
		return hval;
	}
	// Theta after heat up time calc using small Biot Number (others)
	public static double calc_theta(double a, double tm, double lx, double cx, double lmx) {
		double g;
		double utempval;
		if (lx == 0) {
			// An lx of 0 returns θ of 1, the starting value.
			utempval = 1;
		} else {
			g = a * (tm / 60) / Math.Pow(lx, 2.0);
			// Forward one-term solution; with the calc_htime example, tm 131 gives Fo ≈ 2.18 and
			// returns θ ≈ 0.222.
			utempval = cx * Math.Exp(-Math.Pow(lmx, 2.0) * g);
		}
		return utempval;
	}
	// Theta after heat up time calc using large Biot Number (lumped method)
	public static double calc_theta_LM(double mass, double area, double cp, double htc, double dtime) {
		double result;
		double SecPMin = 144;
		double sMin = 60;
		double dexp;
		// dexp is the negative time constant −8640·m·cp/(A·h), so the result is
		// exp(−dtime·A·h/(8640·m·cp)). This is the inverse of calc_htimeLM when β = CalcBeta(cp,
		// m, A, h).
		dexp = -(SecPMin * sMin * mass * cp) / (area * htc);
		result = Math.Exp(dtime / dexp);
		return result;
	}
	// Error function
	public static double erf(double x) {
		// Polynomial approximation: for x ≥ 0, erf ≈ 1 − t·(A1 + A2·t + A3·t² + A4·t³ +
		// A5·t⁴)·exp(−x²), with t = 1/(1 + p·x). Negative arguments use the odd symmetry through
		// sign. At x 0, t is 1 and the coefficients sum to about 1, so the result is about 0.
		double A1 = 0.254829592;
		double A2 = -0.284496736;
		double A3 = 1.421413741;
		double A4 = -1.453152027;
		double A5 = 1.061405429;
		double p = 0.3275911;
		int sign = 1;
		if (x < 0) {
			sign = -1;
		}

		x = Math.Abs(x);
		double t = 1.0 / (1.0 + p * x);
		// The nesting evaluates that polynomial by Horner's method, one multiply per coefficient.
		double y = 1.0 - (((((A5 * t + A4) * t) + A3) * t + A2) * t + A1) * t * Math.Exp(-Math.Pow(x, 2.0));

		return sign * y;

	}
	/// <summary>
	/// 1 − erf; for large x erf is close to 1, so the subtraction keeps few significant digits.
	/// </summary>
	public static double erfc(double x) {
		return 1.0 - erf(x);
	}

	// Theta after heat up time calc for sandwich using small Biot Number (others)
	public static double calc_theta_rct_short(double a, double tm, double lx, double biot, double rf) {
		double g;
		double calc_theta_rct;
		if (lx == 0) {
			calc_theta_rct = 1;
		} else {
			// g is the Fourier number, and c1 = rf/2 gives two distances d = 1 − c1 and d = 1 +
			// c1. The result is 1 minus erfc(d/(2√g)) for each d, plus exp(biot·d +
			// biot²·g)·erfc(biot·√g + d/(2√g)) for each d.
			g = a * (tm / 60) / Math.Pow(lx, 2.0);
			double c1 = rf / 2;
			double c2 = erfc((1 - c1) / (2 * Math.Sqrt(g)));
			double c3 = erfc((1 + c1) / (2 * Math.Sqrt(g)));
			double c4 = Math.Exp(biot * (1 - c1) + Math.Pow(biot, 2.0) * g) * erfc(biot * Math.Sqrt(g) + (1 - c1) / (2 * Math.Sqrt(g)));
			double c5 = Math.Exp(biot * (1 + c1) + Math.Pow(biot, 2.0) * g) * erfc(biot * Math.Sqrt(g) + (1 + c1) / (2 * Math.Sqrt(g)));
			calc_theta_rct = 1 - c2 - c3 + c4 + c5;
		}
		return calc_theta_rct;
	}

	// Function for calculating the theta value for a rectangle using Biot modulus from 0 to 1000 in 40 steps
	public static double calc_theta_rct(double a, double tm, double lx, double biot, double rf) {
		double[] bx = {0, 0.001, 0.002, 0.004, 0.006, 0.008, 0.01, 0.02, 0.04, 0.06, 0.08, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1, 1.5, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 30, 40, 50, 60, 80, 100, 1000};
		double[] lamdax = {0, 0.0316, 0.0447, 0.0632, 0.0774, 0.0893, 0.0998, 0.141, 0.1987, 0.2425, 0.2791, 0.3111, 0.4328, 0.5218, 0.5932, 0.6533, 0.7051, 0.7506, 0.791, 0.8274, 0.8603, 0.9882, 1.0769, 1.1925, 1.2646, 1.3138, 1.3496, 1.3766, 1.3978, 1.4149, 1.4289, 1.4729, 1.4961, 1.5202, 1.5325, 1.54, 1.5451, 1.5514, 1.5552, 1.5708};
		double[] mu1 = {3.1416, 3.1419, 3.1422, 3.1429, 3.1435, 3.1441, 3.1448, 3.1479, 3.1543, 3.1606, 3.1668, 3.1731, 3.2039, 3.2341, 3.2636, 3.2923, 3.3204, 3.3477, 3.3744, 3.4003, 3.4256, 3.5422, 3.6436, 3.8088, 3.9352, 4.0336, 4.1116, 4.1746, 4.2264, 4.2694, 4.3058, 4.4255, 4.4915, 4.5615, 4.5979, 4.6202, 4.6353, 4.6543, 4.6658, 4.7124 };
		double[] mu2 = {6.2832, 6.2833, 6.2835, 6.2838, 6.2841, 6.2845, 6.2848, 6.2864, 6.2895, 6.2927, 6.2959, 6.2991, 6.3148, 6.3305, 6.3461, 6.3616, 6.377, 6.3923, 6.4074, 6.4224, 6.4373, 6.5097, 6.5783, 6.704, 6.814, 6.9096, 6.9924, 7.064, 7.1263, 7.1806, 7.2281, 7.3959, 7.4954, 7.6057, 7.6647, 7.7012, 7.7259, 7.7573, 7.7764, 7.854 };
		double[] mu3 = {9.4248, 9.4249, 9.425, 9.4252, 9.4254, 9.4256, 9.4258, 9.4269, 9.429, 9.4311, 9.4333, 9.4354, 9.4459, 9.4565, 9.467, 9.4775, 9.4879, 9.4983, 9.5087, 9.519, 9.5293, 9.5801, 9.6296, 9.724, 9.8119, 9.8928, 9.9667, 10.0339, 10.0949, 10.1502, 10.2003, 10.3898, 10.5117, 10.6543, 10.7334, 10.7832, 10.8172, 10.8606, 10.8871, 10.9956 };
		double[] mu4 = {12.5664, 12.5665, 12.5665, 12.5667, 12.5668, 12.567, 12.5672, 12.568, 12.5696, 12.5711, 12.5727, 12.5743, 12.5823, 12.5902, 12.5981, 12.606, 12.6139, 12.6218, 12.6296, 12.6375, 12.6453, 12.6841, 12.7223, 12.7966, 12.8678, 12.9352, 12.9988, 13.0584, 13.1141, 13.166, 13.2142, 13.4078, 13.542, 13.7085, 13.8048, 13.8666, 13.9094, 13.9644, 13.9981, 14.1372 };
		double[] mu5 = {15.708, 15.708, 15.7081, 15.7082, 15.7083, 15.7085, 15.7086, 15.7092, 15.7105, 15.7118, 15.7131, 15.7143, 15.7207, 15.727, 15.7334, 15.7397, 15.746, 15.7524, 15.7587, 15.765, 15.7713, 15.8026, 15.8336, 15.8945, 15.9536, 16.0107, 16.0654, 16.1177, 16.1675, 16.2147, 16.2594, 16.4474, 16.5864, 16.7691, 16.8794, 16.9519, 17.0026, 17.0686, 17.1093, 17.2788 };
		// Six eigenvalues are read per Biot. lamdax gives the first root (0 at Biot 0, 0.8603 at
		// 1, 1.5708 at 1000), and mu1 to mu5 the next five, each starting at a multiple of π. Biot
		// above 1000 clamps to the last row.
		double muf1 = interpolate(bx, lamdax, 40, biot);
		double muf2 = interpolate(bx, mu1, 40, biot);
		double muf3 = interpolate(bx, mu2, 40, biot);
		double muf4 = interpolate(bx, mu3, 40, biot);
		double muf5 = interpolate(bx, mu4, 40, biot);
		double muf6 = interpolate(bx, mu5, 40, biot);

		double tx;
		double calc_theta_rct;
		if (lx == 0) {
			calc_theta_rct = 1;
		} else {
			tx = a * (tm / 60) / Math.Pow(lx, 2.0);
			// Plane-wall series: each coefficient 2·sin λ/(λ + sin λ·cos λ) multiplies
			// exp(−λ²·Fo)·cos(λ·rf/2), so rf 0 is the mid-plane. At Biot 1 the first coefficient
			// is about 1.119, matching CalcC1 index 1. At large Fo the first term dominates; at
			// small Fo the higher terms matter.
			double big1 = (2 * Math.Sin(muf1)) / (muf1 + Math.Sin(muf1) * Math.Cos(muf1));
			double big2 = (2 * Math.Sin(muf2)) / (muf2 + Math.Sin(muf2) * Math.Cos(muf2));
			double big3 = (2 * Math.Sin(muf3)) / (muf3 + Math.Sin(muf3) * Math.Cos(muf3));
			double big4 = (2 * Math.Sin(muf4)) / (muf4 + Math.Sin(muf4) * Math.Cos(muf4));
			double big5 = (2 * Math.Sin(muf5)) / (muf5 + Math.Sin(muf5) * Math.Cos(muf5));
			double big6 = (2 * Math.Sin(muf6)) / (muf6 + Math.Sin(muf6) * Math.Cos(muf6));
			double big7 = Math.Exp(-Math.Pow(muf1, 2.0) * tx) * Math.Cos(muf1 * rf / 2);
			double big8 = Math.Exp(-Math.Pow(muf2, 2.0) * tx) * Math.Cos(muf2 * rf / 2);
			double big9 = Math.Exp(-Math.Pow(muf3, 2.0) * tx) * Math.Cos(muf3 * rf / 2);
			double big10 = Math.Exp(-Math.Pow(muf4, 2.0) * tx) * Math.Cos(muf4 * rf / 2);
			double big11 = Math.Exp(-Math.Pow(muf5, 2.0) * tx) * Math.Cos(muf5 * rf / 2);
			double big12 = Math.Exp(-Math.Pow(muf6 ,2.0) * tx) * Math.Cos(muf6 * rf/2);
			calc_theta_rct = big1 * big7 + big2 * big8 + big3 * big9 + big4 * big10 + big5 * big11 + big6 * big12;
		}
		return calc_theta_rct;
	}

	// Function for calculating the theta value for a cylinder using Biot modulus from 0 to 1000 in 36 steps
	// Use of rf is an issue as it is not clear whether the rf parameter should be input in the radius formulation
	// Best estimate is that it is a fraction of the diameter (based on oscillations)
	public static double calc_theta_cyl(double a, double tm, double lx, double biot, double rf) {
		double[] bx = {0, 0.01, 0.02, 0.04, 0.06, 0.08, 0.1, 0.15, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1, 1.5, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 30, 40, 50, 60, 80, 100, 1000};
		double[] lamdax = {0, 0.1412, 0.1995, 0.2814, 0.3438, 0.396, 0.4417, 0.5376, 0.617, 0.7465, 0.8516, 0.9408, 1.0184, 1.0873, 1.149, 1.2048, 1.2558, 1.4569, 1.5994, 1.7887, 1.9081, 1.9898, 2.049, 2.0937, 2.1286, 2.1566, 2.1795, 2.2509, 2.288, 2.3261, 2.3455, 2.3572, 2.3651, 2.375, 2.3809, 2.4048};
		double[] mu1 = {3.8317, 3.8343, 3.8369, 3.8421, 3.8473, 3.8525, 3.8577, 3.8706, 3.8835, 3.9091, 3.9344, 3.9594, 3.9841, 4.0085, 4.0325, 4.0562, 4.0795, 4.1902, 4.291, 4.4634, 4.6018, 4.7131, 4.8033, 4.8772, 4.9384, 4.9897, 5.0332, 5.1773, 5.2568, 5.341, 5.3846, 5.4112, 5.4291, 5.4516, 5.4652, 5.5201 };
		double[] mu2 = {7.0156, 7.017, 7.0184, 7.0213, 7.0241, 7.027, 7.0298, 7.0369, 7.044, 7.0582, 7.0723, 7.0864, 7.1004, 7.1143, 7.1282, 7.1421, 7.1558, 7.2233, 7.2884, 7.4103, 7.5201, 7.6177, 7.7039, 7.7797, 7.8464, 7.9051, 7.9569, 8.1422, 8.2534, 8.3771, 8.4432, 8.484, 8.5116, 8.5466, 8.5678, 8.6537 };
		double[] mu3 = {10.1735, 10.1745, 10.1754, 10.1774, 10.1794, 10.1813, 10.1833, 10.1882, 10.1931, 10.2029, 10.2127, 10.2225, 10.2322, 10.2419, 10.2516, 10.2613, 10.271, 10.3188, 10.3658, 10.4566, 10.5423, 10.6223, 10.6964, 10.7646, 10.8271, 10.8842, 10.9363, 11.1367, 11.2677, 11.4221, 11.5081, 11.5621, 11.599, 11.6461, 11.6747, 11.7915 };
		double[] mu4 = {13.3237, 13.3244, 13.3252, 13.3267, 13.3282, 13.3297, 13.3312, 13.3349, 13.3387, 13.3462, 13.3537, 13.3611, 13.3686, 13.3761, 13.3835, 13.391, 13.3984, 13.4353, 13.4719, 13.5434, 13.6125, 13.6786, 13.7414, 13.8008, 13.8566, 13.909, 13.958, 14.1576, 14.2983, 14.4748, 14.5774, 14.6433, 14.6889, 14.7475, 14.7834, 14.9309 };
		double[] mu5 = {16.4706, 16.4712, 16.4718, 16.4731, 16.4743, 16.4755, 16.4767, 16.4797, 16.4828, 16.4888, 16.4949, 16.501, 16.507, 16.5131, 16.5191, 16.5251, 16.5312, 16.5612, 16.591, 16.6499, 16.7073, 16.763, 16.8168, 16.8684, 16.9179, 16.965, 17.0099, 17.2008, 17.3442, 17.5348, 17.6508, 17.7272, 17.7807, 17.8502, 17.8931, 18.0711 };
		double muf1 = interpolate(bx, lamdax, 36, biot);
		double muf2 = interpolate(bx, mu1, 36, biot);
		double muf3 = interpolate(bx, mu2, 36, biot);
		double muf4 = interpolate(bx, mu3, 36, biot);
		double muf5 = interpolate(bx, mu4, 36, biot);
		double muf6 = interpolate(bx, mu5, 36, biot);

		double tx;
		double calc_theta_cyl;
		if (lx == 0) {
			calc_theta_cyl = 1;
		} else {
			tx = a * (tm / 60) / Math.Pow(lx, 2.0);
			// Cylinder series: coefficient 2·J1(λ)/(λ·(J0(λ)² + J1(λ)²)) with spatial factor
			// J0(λ·rf/2), using the BesselJ0 and BesselJ1 approximations below. At Biot 1 the
			// first root 1.2558 gives a coefficient near 1.207, matching CalcC1 index 2.
			double big1 = (2 * BesselJ1(muf1)) / (muf1 * (Math.Pow(BesselJ0(muf1), 2.0) + Math.Pow(BesselJ1(muf1), 2.0)));
			double big2 = (2 * BesselJ1(muf2)) / (muf2 * (Math.Pow(BesselJ0(muf2), 2.0) + Math.Pow(BesselJ1(muf2), 2.0)));
			double big3 = (2 * BesselJ1(muf3)) / (muf3 * (Math.Pow(BesselJ0(muf3), 2.0) + Math.Pow(BesselJ1(muf3), 2.0)));
			double big4 = (2 * BesselJ1(muf4)) / (muf4 * (Math.Pow(BesselJ0(muf4), 2.0) + Math.Pow(BesselJ1(muf4), 2.0)));
			double big5 = (2 * BesselJ1(muf5)) / (muf5 * (Math.Pow(BesselJ0(muf5), 2.0) + Math.Pow(BesselJ1(muf5), 2.0)));
			double big6 = (2 * BesselJ1(muf6)) / (muf6 * (Math.Pow(BesselJ0(muf6), 2.0) + Math.Pow(BesselJ1(muf6), 2.0)));
			double big7 = Math.Exp(-Math.Pow(muf1, 2.0) * tx) * BesselJ0(muf1 * rf / 2);
			double big8 = Math.Exp(-Math.Pow(muf2, 2.0) * tx) * BesselJ0(muf2 * rf / 2);
			double big9 = Math.Exp(-Math.Pow(muf3, 2.0) * tx) * BesselJ0(muf3 * rf / 2);
			double big10 = Math.Exp(-Math.Pow(muf4, 2.0) * tx) * BesselJ0(muf4 * rf / 2);
			double big11 = Math.Exp(-Math.Pow(muf5, 2.0) * tx) * BesselJ0(muf5 * rf / 2);
			double big12 = Math.Exp(-Math.Pow(muf6, 2.0) * tx) * BesselJ0(muf6 * rf / 2);
			calc_theta_cyl = big1 * big7 + big2 * big8 + big3 * big9 + big4 * big10 + big5 * big11 + big6 * big12;
		}
		return calc_theta_cyl;
	}

	// Function for calculating the theta value for a sphere using Biot modulus (table offset by 1) in 51 steps
	public static double calc_theta_sph(double a, double tm, double lx, double biot, double rf) {
		double[] bx = {-1, -0.995, -0.99, -0.98, -0.97, -0.96, -0.95, -0.94, -0.93, -0.92, -0.91, -0.9, -0.85, -0.8, -0.7, -0.6, -0.5, -0.4, -0.3, -0.2, -0.1, 0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1, 1.5, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 30, 40, 50, 60, 80, 100, 1000};
		double[] bm = {0, 0.1224, 0.173, 0.2445, 0.2991, 0.345, 0.3854, 0.4217, 0.4551, 0.486, 0.515, 0.5423, 0.6609, 0.7593, 0.9208, 1.0528, 1.1656, 1.2644, 1.3525, 1.432, 1.5044, 1.5708, 1.632, 1.6887, 1.7414, 1.7906, 1.8366, 1.8798, 1.9203, 1.9586, 1.9947, 2.0288, 2.1746, 2.2889, 2.4557, 2.5704, 2.6537, 2.7165, 2.7654, 2.8044, 2.8363, 2.8628, 2.9476, 2.993, 3.0406, 3.0651, 3.0801, 3.0901, 3.1028, 3.1105, 3.1416 };
		double[] mu1 = {4.4934, 4.4945, 4.4956, 4.4979, 4.5001, 4.5023, 4.5045, 4.5068, 4.509, 4.5112, 4.5134, 4.5157, 4.5268, 4.5379, 4.5601, 4.5822, 4.6042, 4.6261, 4.6479, 4.6696, 4.6911, 4.7124, 4.7335, 4.7544, 4.7751, 4.7956, 4.8158, 4.8358, 4.8556, 4.8751, 4.8943, 4.9132, 5.0037, 5.087, 5.2329, 5.354, 5.4544, 5.5378, 5.6078, 5.6669, 5.7172, 5.7606, 5.908, 5.9921, 6.0831, 6.1311, 6.1606, 6.1805, 6.2058, 6.2211, 6.2832 };
		double[] mu2 = {7.7253, 7.7259, 7.7265, 7.7278, 7.7291, 7.7304, 7.7317, 7.733, 7.7343, 7.7356, 7.7369, 7.7382, 7.7447, 7.7511, 7.7641, 7.777, 7.7899, 7.8028, 7.8156, 7.8284, 7.8412, 7.854, 7.8667, 7.8794, 7.892, 7.9046, 7.9171, 7.9295, 7.9419, 7.9542, 7.9665, 7.9787, 8.0385, 8.0962, 8.2045, 8.3029, 8.3914, 8.4703, 8.5406, 8.6031, 8.6587, 8.7083, 8.8898, 9.0019, 9.1294, 9.1987, 9.242, 9.2715, 9.3089, 9.3317, 9.4248 };
		double[] mu3 = {10.9041, 10.9046, 10.905, 10.906, 10.9069, 10.9078, 10.9087, 10.9096, 10.9105, 10.9115, 10.9124, 10.9133, 10.9179, 10.9225, 10.9316, 10.9408, 10.9499, 10.9591, 10.9682, 10.9774, 10.9865, 10.9956, 11.0047, 11.0137, 11.0228, 11.0318, 11.0409, 11.0498, 11.0588, 11.0677, 11.0767, 11.0856, 11.1296, 11.1727, 11.256, 11.3349, 11.4086, 11.4773, 11.5408, 11.5994, 11.6532, 11.7027, 11.8959, 12.025, 12.1807, 12.2688, 12.3247, 12.3632, 12.4124, 12.4426, 12.5664 };
		double[] mu4 = {14.0662, 14.0666, 14.0669, 14.0676, 14.0683, 14.069, 14.0697, 14.0705, 14.0712, 14.0719, 14.0726, 14.0733, 14.0769, 14.0804, 14.0875, 14.0946, 14.1017, 14.1088, 14.1159, 14.123, 14.1301, 14.1372, 14.1443, 14.1513, 14.1584, 14.1654, 14.1724, 14.1795, 14.1865, 14.1935, 14.2005, 14.2075, 14.2421, 14.2764, 14.3434, 14.408, 14.4699, 14.5288, 14.5847, 14.6374, 14.687, 14.7335, 14.9251, 15.0625, 15.238, 15.3417, 15.409, 15.4559, 15.5164, 15.5537, 15.708 };
		double[] mu5 = {17.2208, 17.221, 17.2213, 17.2219, 17.2225, 17.2231, 17.2237, 17.2242, 17.2248, 17.2254, 17.226, 17.2266, 17.2295, 17.2324, 17.2382, 17.244, 17.2498, 17.2556, 17.2614, 17.2672, 17.273, 17.2788, 17.2845, 17.2903, 17.2961, 17.3019, 17.3076, 17.3134, 17.3192, 17.3249, 17.3306, 17.3364, 17.3649, 17.3932, 17.449, 17.5034, 17.5562, 17.6072, 17.6562, 17.7032, 17.7481, 17.7908, 17.9742, 18.1136, 18.3018, 18.418, 18.4953, 18.5497, 18.6209, 18.665, 18.8496 };
		// The table is keyed on biot − 1, so biot 0 reads the first row (first root 0) and biot 1
		// reads the row at 0 (first root 1.5708, second 4.7124). Biot 1.5 reads the key 0.5,
		// giving a first root of 1.8366.
		double muf1 = interpolate(bx, bm, 51, biot - 1);
		double muf2 = interpolate(bx, mu1, 51, biot - 1);
		double muf3 = interpolate(bx, mu2, 51, biot - 1);
		double muf4 = interpolate(bx, mu3, 51, biot - 1);
		double muf5 = interpolate(bx, mu4, 51, biot - 1);
		double muf6 = interpolate(bx, mu5, 51, biot - 1);
		// Halving rf gives the radius fraction the series uses, with 0 at the centre.
		rf = rf / 2;
		double tx;
		double calc_theta_sph;
		if (lx == 0) {
			calc_theta_sph = 1;
		} else {
			tx = a * (tm / 60) / Math.Pow(lx, 2.0);
			// Sphere coefficient 4·(sin λ − λ·cos λ)/(2λ − sin 2λ). At biot 1, λ = π/2 gives 4/π ≈
			// 1.273, matching CalcC1 index 3.
			double big1 = (4 * (Math.Sin(muf1) - muf1 * Math.Cos(muf1))) / (2 * muf1 - Math.Sin(2 * muf1));
			double big2 = (4 * (Math.Sin(muf2) - muf2 * Math.Cos(muf2))) / (2 * muf2 - Math.Sin(2 * muf2));
			double big3 = (4 * (Math.Sin(muf3) - muf3 * Math.Cos(muf3))) / (2 * muf3 - Math.Sin(2 * muf3));
			double big4 = (4 * (Math.Sin(muf4) - muf4 * Math.Cos(muf4))) / (2 * muf4 - Math.Sin(2 * muf4));
			double big5 = (4 * (Math.Sin(muf5) - muf5 * Math.Cos(muf5))) / (2 * muf5 - Math.Sin(2 * muf5));
			double big6 = (4 * (Math.Sin(muf6) - muf6 * Math.Cos(muf6))) / (2 * muf6 - Math.Sin(2 * muf6));
			// At the centre sin(λ·r)/(λ·r) would be 0/0, so its limit of 1 is used by leaving the
			// factor out.
			if (rf == 0) {
				calc_theta_sph = big1 * Math.Exp(-Math.Pow(muf1, 2.0) * tx) + big2 * Math.Exp(-Math.Pow(muf2, 2.0) * tx) + big3 * Math.Exp(-Math.Pow(muf3, 2.0) * tx) + big4 * Math.Exp(-Math.Pow(muf4, 2.0) * tx) + big5 * Math.Exp(-Math.Pow(muf5, 2.0) * tx) + big6 * Math.Exp(-Math.Pow(muf6, 2.0) * tx);
			} else {
				calc_theta_sph = big1 * Math.Exp(-Math.Pow(muf1, 2.0) * tx) * Math.Sin(rf * muf1) / (rf * muf1) + big2 * Math.Exp(-Math.Pow(muf2, 2.0) * tx) * Math.Sin(rf * muf2) / (rf * muf2) + big3 * Math.Exp(-Math.Pow(muf3, 2.0) * tx) * Math.Sin(rf * muf3) / (rf * muf3) + big4 * Math.Exp(-Math.Pow(muf4, 2.0) * tx) * Math.Sin(rf * muf4) / (rf * muf4) + big5 * Math.Exp(-Math.Pow(muf5, 2.0) * tx) * Math.Sin(rf * muf5) / (rf * muf5) + big6 * Math.Exp(-Math.Pow(muf6, 2.0) * tx) * Math.Sin(rf * muf6) / (rf * muf6);
			}
		}
		return calc_theta_sph;
	}

	// Interpolation function
	public static double interpolate(double[] xarray, double[] yarray, int ninp, double xv) {
		// Piecewise-linear lookup over the first ninp points of a table sorted by ascending x;
		// each call site passes ninp equal to the table length. Inputs at or below xarray[0]
		// return yarray[0], and inputs above the last x return the last y, so nothing is
		// extrapolated.
		int i = 0;
		double m;
		m = xv;
		double interpolate = 0;
		if (m <= xarray[0]) {
			interpolate = yarray[0];
		} else if (m > xarray[ninp-1]) {
			interpolate = yarray[ninp-1];
		} else {
			for(int index = 1; index <ninp; index++) {
				// The flag i keeps the first segment where xarray[index − 1] < m ≤ xarray[index];
				// the loop still runs to the end but skips later matches. For Temp_Air with m
				// 1250, index 2 brackets it, the slope is (y[2] − y[1])/500 and delx is 250.
				if (m <= xarray[index] && i == 0) {
					double slope;
					double delx;
					slope = (yarray[index] - yarray[index - 1]) / (xarray[index] - xarray[index - 1]);
					delx = m - xarray[index - 1];
					interpolate = yarray[index - 1] + slope * delx;
					i = 1;
				}
			}
		}
		return interpolate;
	}

	// Bessel functions
	public static double BesselJ0(double x) {
		// Below |x| 8 this uses a rational approximation in y = x², valid for both signs because
		// J0 is even. Beyond 8 it uses the asymptotic form √(2/(π·|x|))·(P·cos(|x| − π/4) −
		// z·Q·sin(|x| − π/4)) with z = 8/|x|.
		double ax = Math.Abs(x);
		double z;
		double xx;
		double y;
		double BesselJ0;
		if (ax < 8.0) {
			y = x * x;
			double num = 57568490574.0 + y * (-13362590354.0 + y * (651619640.7 + y * (-11214424.18 + y * (77392.33017 + y * (-184.9052456)))));
			double den = 57568490411.0 + y * (1029532985.0 + y * (9494680.718 + y * (59272.64853 + y * (267.8532712 + y * (1.0)))));
			BesselJ0 = num / den;
		} else {
			z = 8.0 / ax;
			y = z * z;
			xx = ax - 0.785398164;
			double p = 1.0 + y * (-0.001098628627 + y * (0.00002734510407 + y * (-0.000002073370639 + y * 0.0000002093887211)));
			double q = -0.01562499995 + y * (0.0001430488765 + y * (-0.000006911147651 + y * (0.0000007621095161 - y * 0.00000009349351520)));
			BesselJ0 = Math.Sqrt(0.636619772 / ax) * (Math.Cos(xx) * p - z * Math.Sin(xx) * q);
		}
		return BesselJ0;
	}
	/// <summary>
	/// The small-x numerator carries a factor x, so its sign follows x. The large-x branch works
	/// from |x| and restores the sign for negative x explicitly, since J1 is odd.
	/// </summary>
	public static double BesselJ1(double x) {
		double ax = Math.Abs(x);
		double z;
		double xx;
		double y;
		double BesselJ1;
		if (ax < 8.0) {
			y = x * x;
			double num = x * (72362614232.0 + y * (-7895059235.0 + y * (242396853.1 + y * (-2972611.439 + y * (15704.48260 + y * (-30.16036606))))));
			double den = 144725228442.0 + y * (2300535178.0 + y * (18583304.74 + y * (99447.43394 + y * (376.9991397 + y * (1.0)))));
			BesselJ1 = num / den;
		} else {
			z = 8.0 / ax;
			y = z * z;
			xx = ax - 2.356194491;
			double p = 1.0 + y * (0.00183105 + y * (-0.00003516396496 + y * (0.000002457520174 + y * -0.0000002403370190)));
			double q = 0.04687499995 + y * (-0.0002002690873 + y * (0.000008449199096 + y * (-0.00000088228987 + y * 0.0000001057874120)));
			BesselJ1 = Math.Sqrt(0.636619772 / ax) * (Math.Cos(xx) * p - z * Math.Sin(xx) * q);
			if (x < 0.0) {
				BesselJ1 = -BesselJ1;
			}
		}
		return BesselJ1;
	}
	/// <summary>
	/// Uses x directly, not |x|. The small-x branch adds (2/π)·J0(x)·ln x, so x must be positive; x
	/// of 0 gives negative infinity from the log.
	/// </summary>
	public static double BesselY0(double x) {
		double z;
		double xx;
		double y;
		double BesselY0;
		if (x < 8.0) {
			y = x * x;
			double num = -2957821389.0 + y * (7062834065.0 + y * (-512359803.6 + y * (10879881.29 + y * (-86327.92757 + y * (228.4622733)))));
			double den = 40076544269.0 + y * (745249964.8 + y * (7189466.438 + y * (47447.26470 + y * (226.1030244 + y * (1.0)))));
			BesselY0 = num / den + 0.636619772 * BesselJ0(x) * Math.Log(x);
		} else {
			z = 8.0 / x;
			y = z * z;
			xx = x - 0.785398164;
			double p = 1.0 + y * (-0.001098628627 + y * (0.00002734510407 + y * (-0.000002073370639 + y * 0.0000002093887211)));
			double q = -0.01562499995 + y * (0.0001430488765 + y * (-0.000006911147651 + y * (0.0000007621095161 + y * -0.00000009349351520)));
			BesselY0 = Math.Sqrt(0.636619772 / x) * (Math.Sin(xx) * p + z * Math.Cos(xx) * q);
		}
		return BesselY0;
	}
	/// <summary>
	/// Adds the rational part to (2/π)·(J1(x)·ln x − 1/x) for small x. For large x it uses the same
	/// 3π/4 phase shift as BesselJ1, with sine and cosine roles swapped.
	/// </summary>
	public static double BesselY1(double x) {
		double z;
		double xx;
		double y;
		double BesselY1;
		if (x < 8.0) {
			y = x * x;
			double num = x * (-4900604943000.0 + y * (1275274390000.0 + y * (-51534381390.0 + y * (734926455.1 + y * (-4237922.726 + y * (8511.937935))))));
			double den = 24995805700000.0 + y * (424441966400.0 + y * (3733650367.0 + y * (22459040.02 + y * (102042.6050 + y * (354.9632885 + y)))));
			BesselY1 = num / den + 0.636619772 * (BesselJ1(x) * Math.Log(x) - 1.0 / x);
		} else {
			z = 8.0 / x;
			y = z * z;
			xx = x - 2.356194491;
			double p = 1.0 + y * (0.00183105 + y * (-0.00003516396496 + y * (0.000002457520174 + y * -0.0000002403370190)));
			double q = 0.04687499995 + y * (-0.0002002690873 + y * (0.000008449199096 + y * (-0.00000088228987 + y * 0.0000001057874120)));
			BesselY1 = Math.Sqrt(0.636619772 / x) * (Math.Sin(xx) * p + z * Math.Cos(xx) * q);
		}
		return BesselY1;
	}

	// Gas property tables
	public static double[] Temp_Air = {500, 1000, 1500, 2000, 2500};
	/// <summary>
	/// Entry k of each property array is that property at Temp_Air[k]; for example, Cond_Air[1] is
	/// the air value at 1000.
	/// </summary>
	public static double[] Cond_Air = {0.0246, 0.0329, 0.0423, 0.0519, 0.0578};
	public static double[] Visc_Air = {0.0287, 0.0539, 0.0895, 0.1324, 0.164};
	public static double[] Pran_Air = {0.68, 0.689, 0.704, 0.705, 0.705};
	public static double[] Cond_Hyd = {0.1688, 0.2219, 0.2681, 0.2999, 0.3803};
	public static double[] Visc_Hyd = {0.1943, 0.3675, 0.6232, 0.8576, 1.0921};
	public static double[] Pran_Hyd = {0.672, 0.664, 0.703, 0.736, 0.766};
	public static double[] Cond_Nit = {0.023, 0.0324, 0.0374, 0.0438, 0.0503};
	public static double[] Visc_Nit = {0.0243, 0.0526, 0.0878, 0.1323, 0.164};
	public static double[] Pran_Nit = {0.684, 0.7, 0.736, 0.76, 0.784};
	public static double[] Cond_Arg = {0.0157, 0.0218, 0.0258, 0.0297, 0.0346};
	public static double[] Visc_Arg = {0.0255, 0.0493, 0.083, 0.1217, 0.1508};
	public static double[] Pran_Arg = {0.662, 0.655, 0.651, 0.638, 0.628};
	public static double[] Cond_CO = {0.0237, 0.0317, 0.04, 0.05, 0.06};
	public static double[] Visc_CO = {0.0279, 0.053, 0.0893, 0.132, 0.162};
	public static double[] Pran_CO = {0.717, 0.734, 0.748, 0.75, 0.78};
	public static double[] Cond_CO2 = {0.0205, 0.0324, 0.042, 0.051, 0.057};
	public static double[] Visc_CO2 = {0.0162, 0.0325, 0.05, 0.075, 0.09};
	public static double[] Pran_CO2 = {0.734, 0.706, 0.7, 0.71, 0.71};
	public static double[] Cond_H2O = {0.0231, 0.0393, 0.048, 0.068, 0.075};
	public static double[] Visc_H2O = {0.0298, 0.055, 0.09, 0.14, 0.165};
	public static double[] Pran_H2O = {0.94, 0.93, 0.95, 0.96, 0.97};
}
