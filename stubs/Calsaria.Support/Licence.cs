// Stand-in for the maker's support library (Calsaria.Support, not served): namespace
// Calsaria.Support.Licence, only the members that the project's code calls.
// The real classes talk to a hardware dongle and to the CopyMinder protection; neither exists
// here, so every check answers unlicensed: no features, no valid product key, no expiry date.
using System;

namespace Calsaria.Support.Licence
{
	/// <summary>The protection that granted the licence last.</summary>
	public enum ProtectionType
	{
		None = 0,
		CalsariaConnect = 1,
		Dongle = 2,
		CopyMinder = 3
	}

	/// <summary>A protection that can be asked whether the program is licensed.</summary>
	public abstract class LicenceBase
	{
		protected string strProductName;
		protected string strStatusMessage = "";

		protected LicenceBase(string strLicenceDirectory, string strProductName)
		{
			this.strProductName = strProductName;
		}

		/// <summary>Feature bits granted by the licence (bit n-1 for feature group n).</summary>
		public uint Features { get; protected set; }

		public bool HasValidProductKey { get; protected set; }

		public DateTime ExpiryDate { get; protected set; } = DateTime.MinValue;

		/// <summary>Why the last check did or did not grant a licence.</summary>
		public string StatusMessage { get { return strStatusMessage; } }

		/// <summary>
		/// Checks the protection and sets Features, HasValidProductKey and ExpiryDate.
		/// blnShowDialog and blnAllowActivation say whether the protection may ask the user.
		/// </summary>
		public bool CheckLicence(bool blnShowDialog, bool blnAllowActivation)
		{
			Features = 0;
			HasValidProductKey = false;
			ExpiryDate = DateTime.MinValue;
			bool blnValid = Check(blnShowDialog, blnAllowActivation);
			if (!blnValid)
				Features = 0;
			return blnValid;
		}

		protected abstract bool Check(bool blnShowDialog, bool blnAllowActivation);
	}

	/// <summary>Licence held on a Dinkey Pro dongle.</summary>
	public class DinkeyDonglePro : LicenceBase
	{
		private string strModule;

		public DinkeyDonglePro(string strLicenceDirectory, string strProductName, int intProductCode, string strCompany, string strModule)
			: base(strLicenceDirectory, strProductName)
		{
			this.strModule = strModule;
		}

		/// <summary>No dongle driver exists here, so no dongle is ever found.</summary>
		protected override bool Check(bool blnShowDialog, bool blnAllowActivation)
		{
			strStatusMessage = "No licence dongle found for " + strProductName + " (" + strModule + ").";
			return false;
		}
	}

	/// <summary>Licence held by the CopyMinder protection in the licence directory.</summary>
	public class CopyMinder : LicenceBase
	{
		private string strProductId;

		public CopyMinder(string strLicenceDirectory, string strProductName, string strKeyPrefix, string strProductId)
			: base(strLicenceDirectory, strProductName)
		{
			this.strProductId = strProductId;
		}

		/// <summary>The CopyMinder library is not available here, so no product key is valid.</summary>
		protected override bool Check(bool blnShowDialog, bool blnAllowActivation)
		{
			strStatusMessage = "No valid product key for " + strProductName + " (" + strProductId + ").";
			return false;
		}
	}
}
