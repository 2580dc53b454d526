/*
 * Combinable bit flags: None is zero and each other member is a distinct power of two.
 */
using System;

namespace CALTEVO.iDEMSLib.SAS
{
  [Flags]
  public enum _MSLinkFlags : int
  {
    None = 0,
    ExtractMSLink = 1,
    ExtractEntityNum = 2,
    ApplyWord1 = 4,
    ApplyWord2 = 8,
    ApplyWord3 = 16,
    ApplyWord7 = 32,
    ApplyWord8 = 64,
    ApplyByte8 = 128
  }
}
