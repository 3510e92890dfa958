/*
 * Reads the display driver's graphics family once, when the class is first used, and keeps it as a
 * 64-bit number that UlChipsetID returns; when the driver query reports failure the kept value is
 * zero.
 */
using System;
using ServiceLibrary;

namespace CustomModeApp
{
    public static class ChipSetCheck
    {
        static ulong _UlChipsetID = GetChipsetID();
        public static ulong  UlChipsetID
        { 
            get
            {
                return _UlChipsetID;
            }
        }
        private static UInt64 GetChipsetID()
        {
            UInt64 GFXChipsetID = 0x0;

           GRAPHICS_FAMILY_NAME ChipsetID = new GRAPHICS_FAMILY_NAME();
           bool bStatus = Settings.GetDisplayDriverInformation(ref ChipsetID);

           if (bStatus == false)
           {
               GFXChipsetID = 0x0;
           }
           else
           {
              GFXChipsetID = (UInt64)ChipsetID.eFamilyName;
           }

            return GFXChipsetID;
        }
    }
}
