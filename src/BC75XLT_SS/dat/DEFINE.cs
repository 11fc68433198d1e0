using System;
using System.Windows.Forms;

namespace Calvelin.Scaner.SS
{
    public class DEFINE
    {
        //====================================
        // Version
        public const  int MajorVersion = 1;
        public const  int MiddleVersion = 1;
        public const  int MinorVersion = 0;
        public const string ApplicationName = "BC75XLT SS";
        // Copyright
        public const string  CopyrightMessage = "Copyright(c) 2012 Calvelin Corporation. All rights reserved.";

        public const string BuyerName = "BC75XLT";
        public const string FileSignature = "Calvelin Scanner";

        public const int MaxGlobalLockout   = 100;

        /// <summary>
        /// Index ranges are one-based and inclusive, so scan banks run from 1 to 10 rather than 0
        /// to 9.
        /// </summary>
        public const int MinScanBankIndex    = 1;
        public const int MaxScanBankIndex    = 10;

        public const int MinChannelIndex    = 1;
        public const int MaxChannelIndex    = 300;
        
        public const int MinCustomBankIndex  = 1;
        public const int MaxCustomBankIndex  = 10;

        public const int MinServiceBankIndex  = 1;
        public const int MaxServiceBankIndex  = 10;

        public const int NumberOfServiceRanges = 10;

        public const int NumberOfCustomRanges = 10;

        public const int NumberOfScanBanks = 10;
        public const int NumberOfScanChannels = 300;
        /// <summary>
        /// Ten banks of 30 channels give the 300 of NumberOfScanChannels and MaxChannelIndex; each
        /// value is set on its own, so change them together.
        /// </summary>
        public const int NumberOfChannelsPerBank = 30;

    }
}
