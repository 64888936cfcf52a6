using System;
using ThermCalc;

// (a) Steady heat loss through a two-layer flat furnace wall: 4.5 in of firebrick, then 4.5 in of
// insulating block; 1800 F furnace gas inside, 70 F still air outside.
double[] thick = { 4.5, 4.5 };                      // layer thicknesses, in
double[,] k = { { 1.0, 0.4 }, { 0.0002, 0.0001 },   // k = a0 + a1*T, Btu-in/hr-ft2-F, one column a layer
                { 0, 0 }, { 0, 0 }, { 0, 0 }, { 0, 0 } };
double[] cp = { 0.25, 0.2 };                        // Btu/lb-F
double[] rho = { 130, 20 };                         // lb/ft3
double[] temps = ThermUtil.HeatLossT(2, 144, 0, thick, k, cp, rho, 1800, 70, 0.5, 0, 0.9,
                                     0, 0, 1, 1, 1, out double hloss, out double hstore);
Console.WriteLine($"Wall heat loss: {hloss:F1} Btu/hr-ft2, heat stored: {hstore:F0} Btu/ft2");
Console.WriteLine($"Hot face {temps[0]:F0} F, interface {temps[1]:F0} F, cold face {temps[2]:F0} F");

// (b) Heat-up time of a 2 in steel plate heated from both faces, from 70 F to 1500 F in a 1600 F furnace.
double alpha = ThermalCalculator.CalcAlpha(25, 0.12, 490);                 // ft2/hr
double halfThick = ThermalCalculator.intoft(1.0);                          // ft
double biot = ThermalCalculator.CalcBiotX(25, 10, halfThick);             // h = 10 Btu/hr-ft2-F
double lamda = ThermalCalculator.CalcLamda(1, biot);
double c1 = ThermalCalculator.CalcC1(1, biot);
double theta = ThermalCalculator.CalcTargTheta(70, 1500, 1600);
double minutes = ThermalCalculator.calc_htime(alpha, theta, halfThick, c1, lamda);
Console.WriteLine($"Steel plate heat-up time: {minutes:F1} min (Biot {biot:F3})");
