using System;
using System.Linq;


namespace GarvaNia
{
    /// <summary>
    /// This is a decimal version of the PSS-78 salinity and EOS-80 density formulas. The
    /// decimal(lo, mid, hi, negative, scale) constants mean lo / 10^scale, e.g. (6766097, 0, 0,
    /// false, 7) = 0.6766097. Multiplying by 1.00024 converts ITS-90 temperatures to IPTS-68.
    /// </summary>
    public static class SeaWater_3_31
    {
        /*
% *************************************************************************
% GSW_SALT   converts conductivity into salinity
% *************************************************************************
%
% USAGE:  S = Sw_salt(C3515,T,P )
%
% DESCRIPTION  
%    converts conductivity ratio into salinity
%
% INPUT
%   C3515 = conductivity ratio
%           C3515 = 1000*Cndr / SW_Salinity_Standard / rt(T,35,0)
%            where SW_Salinity_Standard = (42.9140g/kg)/(1000g/kg)
%             and rt = C{35,T,0} is the conductivity ratio at S = 35, 
%             T deg C, and p = 0 dbar, which is calculated by the rational
%             function approximation of the PSS-78 equations with coefficients
%             rt0 - rt4. 
%    T = in-situ temperature [degree C, IPTS68]
%    P = sea pressure [dbar]
%
% OUTPUT
%    S = salinity [PSS-78]
%
% PSS-78 Constants
% ----------------
%    rt0 =    0.6766097, 
%    rt1 =    0.00200564, 
%    rt2 =    0.0001104259, 
%    rt3 =   -6.9698e-7, 
%    rt4 =    1.0031e-9,
%
% *************************************************************************
% USES:   Sw_salrt, Sw_salrp, Sw_sals
        */

        public static decimal Sw_salt(decimal cndr, decimal T, decimal P)
        {
            decimal rt = Sw_salrt(T);
            // rt(T) is multiplied by Rp(R, T, P), so the next line divides the conductivity ratio
            // by both to get Rt for Sw_sals.
            rt = Sw_salrp(cndr, T, P) * rt;
            return Sw_sals(cndr / rt, T);
        }

/*
% *************************************************************************
% SW_SALRT  ratio of salinity to conductivity ratio
% *************************************************************************
%
% USAGE:  rsalt = Sw_salrt(T)
%
% DESCRIPTION  
%  Calculates rt = C{35,T,0} the conductivity ratio at
%  S = 35, T deg C and P = 0 dbar, which is defined by the the PSS-78
%  equation. (UNESCO technical paper #44, A. Lewis 1980)
%
% INPUT
%   T =  temperature [degree Celsius, IPTS68] 
%
% OUTPUT
%    rsalt =  conductivity ratio [PSS-78]
% *************************************************************************
*/
        public static decimal Sw_salrt(decimal T)
        {
            /* calculates rt = C{35,T,0} the conductivity ratio at
%  S = 35, T deg C and P = 0 dbar */

            decimal temp = T * new decimal(1.00024);
            decimal rt0 = new decimal(6766097, 0, 0, false, 7);
            decimal rt1 = new decimal(200564, 0, 0, false, 7);
            decimal rt2 = new decimal(1104259, 0, 0, false, 10);
            decimal rt3 = new decimal(69698, 0, 0, true, 11);
            decimal rt4 = new decimal(10031, 0, 0, false, 13);
            // This is Horner form for rt0 + rt1*T + rt2*T^2 + rt3*T^3 + rt4*T^4. At T = 0 it
            // returns 0.6766097.
            decimal rt = rt0 + (rt1 + (rt2 + (rt3 + rt4 * temp) * temp) * temp) * temp;
            return rt;

        }

/*
% ***
% SW_SALRP  conductivity ratio as function of salinity, temp & presssure
% ***
%
% USAGE:  Rp = Sw_salrp(R,T,P)
%
% DESCRIPTION
%   Equation has 3 coefficients; check UNESCO manual for what they are!!!
%   Rp expression from Culkin and Smith, 1980.
%
% INPUT:
%  R =  conductivity ratio   R = C(S,T,P)/C(SW_Salinity_Standard,15degC,0 dbar)
%  T =  temperature [degree C (IPTS-68)]
%  P =  pressure    [db]
%
% OUTPUT:
%  Rp = conductivity ratio   Rp = C(S,T,P)/C(SW_Salinity_Standard,15degC,0 dbar)
*/

        public static decimal Sw_salrp(decimal R, decimal T, decimal P)
        {
            decimal T68 = T * new decimal(100024, 0, 0, false, 5);
            decimal d1 = new decimal(3426, 0, 0, false, 5);
            decimal d2 = new decimal(4464, 0, 0, false, 7);
            decimal d3 = new decimal(4215, 0, 0, false, 4);
            decimal d4 = new decimal(3107, 0, 0, true, 6);
            decimal e1 = new decimal(2070, 0, 0, false, 8);
            decimal e2 = new decimal(6370, 0, 0, true, 13);
            decimal e3 = new decimal(3989, 0, 0, false, 18);
            // Rp = 1 + P(e1 + e2 P + e3 P^2) / (1 + d1 T + d2 T^2 + (d3 + d4 T) R). At P = 0 it is
            // exactly 1.
            decimal rtP = decimal.One + P * (e1 + e2 * P + e3 * P * P) / (decimal.One + d1 * T68 + d2 * T68 * T68 + (d3 + d4 * T68) * R);
            return rtP;
        }

        /*
% SW_SALS  salinity (PSS-78) from conductivity ratio Rt and temperature
*/

        public static decimal Sw_sals(decimal Rt, decimal T)
        {
            // The salinity correction is zero at 15 degC, where del_T68 = 0.
            decimal del_T68 = T * new decimal(100024, 0, 0, false, 5) - new decimal(15);
            decimal a0 = new decimal(80, 0, 0, false, 4);
            decimal a1 = new decimal(1692, 0, 0, true, 4);
            decimal a2 = new decimal(253851, 0, 0, false, 4);
            decimal a3 = new decimal(140941, 0, 0, false, 4);
            decimal a4 = new decimal(70261, 0, 0, true, 4);
            decimal a5 = new decimal(27081, 0, 0, false, 4);
            decimal b0 = new decimal(5, 0, 0, false, 4);
            decimal b1 = new decimal(56, 0, 0, true, 4);
            decimal b2 = new decimal(66, 0, 0, true, 4);
            decimal b3 = new decimal(375, 0, 0, true, 4);
            decimal b4 = new decimal(636, 0, 0, false, 4);
            decimal b5 = new decimal(144, 0, 0, true, 4);
            decimal k = new decimal(162, 0, 0, false, 4);
            // The square root goes through double. A negative Rt gives NaN, and Convert.ToDecimal
            // then throws OverflowException.
            decimal Rtx = Convert.ToDecimal(Math.Sqrt((double)Rt));
            decimal del_S = del_T68 / (decimal.One + k * del_T68) * (b0 + (b1 + (b2 + (b3 + (b4 + b5 * Rtx) * Rtx) * Rtx) * Rtx) * Rtx);
            // The a coefficients sum to 35, so Rt = 1 at 15 degC gives S = 35.
            decimal S = a0 + (a1 + (a2 + (a3 + (a4 + a5 * Rtx) * Rtx) * Rtx) * Rtx) * Rtx;
            S = S + del_S;
            return S;
        }

        /// <summary>
        /// The standard conductivity at S = 35, 15 degC and 0 dbar is 42.914 (42914 / 10^3).
        /// </summary>
        public static decimal sw_c3515 = new decimal(42914, 0, 0, false, 3);


        public static decimal Conductivity2Salt(decimal c, decimal t, decimal p)
        {
            try
            {
                // The factor 10 puts c on the same scale as sw_c3515. For example, c = 4.2914
                // gives a ratio of 1, which is S = 35 at 15 degC and 0 dbar.
                decimal ccSalt = Sw_salt(c * 10 / sw_c3515, t, p);
                return ccSalt;
            }
            catch
            {
                // -99999 is returned as a sentinel for any failure, including the overflow from a
                // negative square root.
                return new decimal(-99999);
            }


        }


        public static decimal Salt2Density(decimal s, decimal t, decimal p)
        {
            decimal pot_dens = Sw_dens(s, t, p);
            return pot_dens;
        }

        public static decimal Conductivity2Density(decimal c, decimal t, decimal p)
        {
            // A failed salinity comes back as the -99999 sentinel, which is passed on as it is.
            decimal xs = Conductivity2Salt(c, t, p);
            if (xs == new decimal(-99999))
            {
                return xs;
            }
            decimal yd = Salt2Density(xs, t, p);
            return yd;
        }

        /*
% *************************************************************************
% GSW_DENS   in-situ density
% *************************************************************************
%
% USAGE:  dens = Sw_dens(S,T,P)
%
% DESCRIPTION:
%    in-situ density  (ITS-90)
%
% INPUT:   
%    SA = salinity (reference salinity) (g/kg)
%    T    = Temperature (ITS-68) (degC)
%    P    = presssure (relative to sea-surface) (dbar)
%
% OUTPUT:
%    dens = in-situ density                     (kg/m^3) 
%          ( (rho-by-drho) < rho at STP by less than 0.17kg/m^3 )
%
% *************************************************************************
% USES:  Sw_dens0, Sw_seck
*/

        public static decimal Sw_dens(decimal S, decimal T, decimal P)
        {
            decimal densO = Sw_dens0(S, T);
            decimal sec;
            sec = Sw_seck(S, T, P);
            // Pressure is converted from dbar to bar to match the secant bulk modulus, which
            // Sw_seck also computes in bar. Example: 1000 dbar becomes 100 bar.
            P = P / new decimal(10);
            // rho = rho0 / (1 - p / K), so at P = 0 the result equals Sw_dens0.
            decimal pot_dens = densO / (decimal.One - P / sec);
            return pot_dens;
        }

        /*
% *************************************************************************
% SW_DENS0   density of sea water at zero pressure
% *************************************************************************
%
% USAGE:  densO = Sw_dens0(S,T)
%
% DESCRIPTION  This function evaluates in-situ density
%    (ie. at atmospheric pressure) as a function of
%      
% INPUT:   
%    S  = salinity    (PSS-78)
%    T = Temperature (ITS-68) (degC) 
%       
% OUTPUT:
%    densO = density of seawater
%            Units:      kg/m^3
%            Accuracy:   +/- 0.008  (0 - 40 C,  0 - 42 psu)
%
% *************************************************************************
% USES: Sw_smow
*/

        public static decimal Sw_dens0(decimal S, decimal T)
        {
            decimal T68, B0, B1, B2, B3, B4, SQRTS, SW_DENS0;
            T68 = T * new decimal(1.00024);
            B0 = new decimal(824493, 0, 0, false, 6);
            B1 = new decimal(40899, 0, 0, true, 7);
            B2 = new decimal(76438, 0, 0, false, 9);
            B3 = new decimal(82467, 0, 0, true, 11);
            B4 = new decimal(53875, 0, 0, false, 13);


            decimal C0, C1, C2, D0;
            C0 = new decimal(572466, 0, 0, true, 8);
            C1 = new decimal(10227, 0, 0, false, 8);
            C2 = new decimal(16546, 0, 0, true, 10);
            D0 = new decimal(48314, 0, 0, false, 8);

            SQRTS = Convert.ToDecimal(Math.Sqrt((double)S));

            // Density at zero pressure is pure-water density plus terms in S, S^1.5 and S^2. At S
            // = 0 it equals Sw_smow(T).
            SW_DENS0 = Sw_smow(T) + (B0 + (B1 + (B2 + (B3 + B4 * T68) * T68) * T68) * T68) * S + (C0 + (C1 + C2 * T68) * T68) * S * SQRTS + D0 * S * S;

            return SW_DENS0;

        }

        public static decimal Sw_smow(decimal T)
        {
            decimal a0, a1, a2, a3, a4, T68;
            a0 = new decimal(999842594, 0, 0, false, 6);
            a1 = new decimal(6793952, 0, 0, false, 8);
            a2 = new decimal(9095290, 0, 0, true, 9);
            a3 = new decimal(1001685, 0, 0, false, 10);
            a4 = new decimal(1120083, 0, 0, true, 12);
            decimal a5 = new decimal(6536332, 0, 0, false, 15);
            T68 = T * new decimal(1.00024);
            // At T = 0 this returns a0 = 999.842594 kg/m^3.
            decimal SMOW = a0 + (a1 + (a2 + (a3 + (a4 + a5 * T68) * T68) * T68) * T68) * T68;
            return SMOW;
        }


        /*
*%    sw_smow - Denisity of Standard Mean Ocean Water (Pure Water)
*%
*% DESCRIPTION:
*%    Density of Standard Mean Ocean Water (Pure Water) using ITS-90
*%    Temperature
*%
*% INPUT:
*%    T  = temperature [degree C (ITS-90)]
*%
*% OUTPUT:
*%    densSMOW = Density of Standard Mean Ocean Water     [kg/m^3] 
*%
*% CALLING PROGRAMS:   sw_dens0.m    
        */

        /*
% *********
% SW_SECK  secant bulk modulus of sea water
% *********
%
% USAGE:
%    sec = sw_seck(S,T,P)
%
% DESCRIPTION:
%   secant bulk modulus (K) of sea water.  
%
% INPUT: 
%   S =  salinity [psu, (PSS-78)]
%   T =  temperature [Degree Celsius]
%   P =  pressure    [dB]
%
% OUTPUT:
%  sec = secant bulk modulus
%
*/

        public static decimal Sw_seck(decimal S, decimal T, decimal P)
        {
            // Pressure is converted to bar here as well. The caller's P is unchanged because
            // decimal is passed by value.
            P = P / new decimal(10);
            decimal T68 = T * new decimal(1.00024);
            decimal K0, K1, K2, A, AW, B, BW, K, SEC;
            K0 = new decimal(577905, 0, 0, true, 12);
            K1 = new decimal(116092, 0, 0, false, 9);
            K2 = new decimal(143713, 0, 0, false, 8);
            AW = new decimal(3239908, 0, 0, false, 6);
            // AW, BW and the first K are the pure-water terms; the salinity terms are added to A,
            // B and K further down.
            AW = AW + (K2 + (K1 + K0 * T68) * T68) * T68;
            K0 = new decimal(52787, 0, 0, false, 12);
            K1 = new decimal(612293, 0, 0, true, 11);
            K2 = new decimal(850935, 0, 0, false, 10);
            BW = K2 + (K1 + K0 * T68) * T68;
            K0 = new decimal(5155288, 0, 0, true, 11);
            K1 = new decimal(1360477, 0, 0, false, 8);
            K2 = new decimal(2327105, 0, 0, true, 6);
            decimal K3 = new decimal(1484206, 0, 0, false, 4);
            decimal K4 = new decimal(1965221, 0, 0, false, 2);
            K = K4 + (K3 + (K2 + (K1 + K0 * T68) * T68) * T68) * T68;
            K0 = new decimal(191075, 0, 0, false, 9);
            K1 = new decimal(16078, 0, 0, true, 10);
            K2 = new decimal(10981, 0, 0, true, 9);
            K3 = new decimal(22838, 0, 0, false, 7);
            decimal SR = Convert.ToDecimal(Math.Sqrt((double)S));
            A = AW + (K3 + (K2 + K1 * T68) * T68 + K0 * SR) * S;
            K0 = new decimal(91697, 0, 0, false, 14);
            K1 = new decimal(20816, 0, 0, false, 12);
            K2 = new decimal(99348, 0, 0, true, 11);
            B = BW + (K2 + (K1 + K0 * T68) * T68) * S;
            K0 = new decimal(61670, 0, 0, true, 9);
            K1 = new decimal(109987, 0, 0, false, 7);
            K2 = new decimal(603459, 0, 0, true, 6);
            K3 = new decimal(546746, 0, 0, false, 4);
            K4 = new decimal(53009, 0, 0, true, 8);
            decimal K5 = new decimal(16483, 0, 0, false, 6);
            decimal K6 = new decimal(7944, 0, 0, false, 5);
            K = K + (K3 + (K2 + (K1 + K0 * T68) * T68) * T68 + (K6 + (K5 + K4 * T68) * T68) * SR) * S;
            // K(S, T, P) = K(S, T, 0) + A p + B p^2, with p in bar.
            SEC = K + (A + B * P) * P;
            return SEC;
        }
    }
}
