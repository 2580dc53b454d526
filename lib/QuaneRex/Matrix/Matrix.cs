/*
 * Returns sqrt(a*a + b*b) by dividing by the larger magnitude, so no large value is squared and
 * overflows.
 */
using System;

namespace QuaneRex.Matrix
{
  class Maths
  {
   public static double Hypot(double a, double b) 
   { 
     double r; 
     if (Math.Abs(a) > Math.Abs(b)) 
          { 
       r = b/a; 
       r = Math.Abs(a) * Math.Sqrt(1+r*r); 
     } 
     else if (b != 0) 
          { 
       // For example, a=3, b=4 gives r=0.75 and 4*sqrt(1.5625)=5.
       r = a/b; 
       r = Math.Abs(b) * Math.Sqrt(1+r*r); 
     } 
     else 
     {
       // Both inputs are zero here, and dividing would give NaN.
       r = 0.0; 
     }
     return r; 
   } 
  }

}
