/*
 * Manages a client's license checkouts for components, keeping one record per component ID in a
 * table. A public checkout looks up the component definition, rejects components with no licenses,
 * then tries a normal checkout through the utility object and, failing that, an evaluation
 * checkout that may show a warning dialog. A successful checkout that returns a license definition
 * keeps writers open on any lock files the utility names. A check-in closes and deletes those
 * files for records marked floating, reports the check-in to the utility, and drops the record.
 * Dispose and CheckinLicenses release every record and then empty the table.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
using CALTEVO.Repository.Client;

namespace CALTEVO.Repository.Client
{
	public class GCClientLicenseBroker
	{
		public IGCComponentDefinitionsCollection m_iGCComponentDefs;
		public IGCCredentials m_iGCCreds;
		public IGCUtility m_iGCUtil;
		/// <summary>
		/// Passed to every utility checkout; the constructors that take no ID use -1.
		/// </summary>
		private int m_nUniqueID;
		/// <summary>
		/// Maps a component Guid to its GCCheckoutInfo; only checkouts that returned a license
		/// definition are stored here.
		/// </summary>
		private Hashtable m_CheckedOutLicenses;
		
		private static Guid UNLICENSED = new Guid("E1548585-BA41-411c-B052-038CD53900D4");


		private class GCCheckoutInfo
		{
			public IGCComponentDefinition m_iGCComponentDefinition;
			public IGCLicenseDefinition m_iGCLicenseDefinition;
			public string m_strLockFile = "";
			public string m_strDependentLockFile = "";
			public bool m_bFloating;
			public StreamWriter m_sLockFile;
			public StreamWriter m_sDependentLockFile;
		}

		public GCClientLicenseBroker(int nUniqueID, IGCCredentials iGCCreds, IGCUtility iGCUtil, IGCComponentDefinitionsCollection iGCComponentDefs)
		{
			m_nUniqueID = nUniqueID;
			m_iGCUtil = iGCUtil;
			m_iGCCreds = iGCCreds;
			// With no collection supplied, the definitions are fetched from the repository with
			// the given credentials.
			if (iGCComponentDefs == null)
			{
				m_iGCComponentDefs = GCRepository.GetIGCComponentDefinitionsCollection(m_iGCCreds);
			}
			else
			{
				m_iGCComponentDefs = iGCComponentDefs;
			}
			
			m_CheckedOutLicenses = new Hashtable();
		}


		public GCClientLicenseBroker(int nUniqueID, IGCCredentials iGCCreds, IGCUtility iGCUtil) : 
			this (nUniqueID, iGCCreds, iGCUtil, null)
		{
		}

		public GCClientLicenseBroker(IGCCredentials iGCCreds, IGCUtility iGCUtil, IGCComponentDefinitionsCollection iGCComponents) : 
			this (-1, iGCCreds, iGCUtil, iGCComponents)
		{
		}

		public GCClientLicenseBroker(IGCCredentials iGCCreds, IGCUtility iGCUtil) : 
			this (-1, iGCCreds, iGCUtil, null)
		{
		}


		/// <summary>
		/// Returns true at once for a component already in the table, so repeat checkouts add
		/// nothing. When the utility refuses and bCheckForEval is set, the evaluation days decide
		/// the result: 5 days clears the message, shows the warning unless silent, and returns
		/// true; a negative count returns true with no message; 0 returns false with the utility's
		/// error. Evaluation successes are never stored, so check-in has nothing to release for
		/// them.
		/// </summary>
		private bool CheckoutLicense(IGCComponentDefinition iGCComponentDefinition, out string strLicErrMessage, bool bCheckForEval, bool bSilent, IWin32Window parentWindow)
		{
			strLicErrMessage = "";
			string strErrorMessage = "";

			if (iGCComponentDefinition == null) return false;

			Guid ComponentID = iGCComponentDefinition.ComponentID;

			if (m_CheckedOutLicenses.ContainsKey(ComponentID))
			{
				return true;
			}

			
			string strLockFile = "";
			string strDependentLockFile = "";
			IGCLicenseDefinition iGCLicenseDefinition;

			
			if (!m_iGCUtil.CheckoutLicense(m_nUniqueID, iGCComponentDefinition, out iGCLicenseDefinition, out strLockFile, out strDependentLockFile, out strErrorMessage))
			{
				strLicErrMessage = strErrorMessage;
				if (bCheckForEval)
				{
					int nEvalDaysLeft = m_iGCUtil.EvaluationDaysLeft(iGCComponentDefinition, out iGCLicenseDefinition);
					if (nEvalDaysLeft > 0)
					{
						strLicErrMessage = "";
						string strLicText = String.Format(Strings.GetString("TXT_EvalWarning"),nEvalDaysLeft,iGCLicenseDefinition.Name);
						string strMes = Strings.GetString("TXT_LicensingWarning");
						if (!bSilent)
						{
							// If showing the dialog with an owner window throws, it is shown again
							// without an owner.
							try
							{
								if (parentWindow != null)
									MessageBox.Show(parentWindow, strLicText,strMes);
								else
									MessageBox.Show(strLicText,strMes);
							}
							catch
							{
								MessageBox.Show(strLicText,strMes);
							}
						}
						return true;
					}
					else if (nEvalDaysLeft < 0)
					{
						return true;
					}
				}
				return false;
			}
			else
			{
				// A successful checkout without a license definition still returns true but leaves
				// no record.
				if (iGCLicenseDefinition != null)
				{
					GCCheckoutInfo gcCheckOutInfo = new GCCheckoutInfo();
					gcCheckOutInfo.m_iGCComponentDefinition = iGCComponentDefinition;
					gcCheckOutInfo.m_iGCLicenseDefinition = iGCLicenseDefinition;
					if (strLockFile != "")
					{
						gcCheckOutInfo.m_strLockFile = strLockFile;
						try
						{
							// The writer stays open until check-in. A missing write permission
							// becomes a GCRepositoryException naming the path, and any other
							// exception passes to the caller.
							gcCheckOutInfo.m_sLockFile = new StreamWriter(strLockFile);
						}
						catch(UnauthorizedAccessException exc)
						{
							System.Diagnostics.Debug.WriteLine(exc.Message);
							throw new GCRepositoryException(Strings.GetString("ERR_NoWritePermission") + System.Environment.NewLine + strLockFile);
						}
					}
					if (strDependentLockFile != "")
					{
						gcCheckOutInfo.m_strDependentLockFile = strDependentLockFile;
						try
						{
							gcCheckOutInfo.m_sDependentLockFile = new StreamWriter(strDependentLockFile);
						}
						catch(UnauthorizedAccessException exc)
						{
							System.Diagnostics.Debug.WriteLine(exc.Message);
							throw new GCRepositoryException(Strings.GetString("ERR_NoWritePermission") + System.Environment.NewLine + strDependentLockFile);
						}
					}
						
					// The ContainsKey check at the start keeps this Add from meeting a duplicate
					// key.
					m_CheckedOutLicenses.Add(iGCComponentDefinition.ComponentID, gcCheckOutInfo);
				}
			}
			return true;
		}


		public bool CheckoutLicense(Guid ComponentID, out string strLicErrMessage, IWin32Window parentWindow)
		{
			return CheckoutLicense(ComponentID, out strLicErrMessage, false, parentWindow);
		}


		public bool CheckoutLicense(Guid ComponentID, out string strLicErrMessage)
		{
			return CheckoutLicense(ComponentID, out strLicErrMessage, false, null);
		}

		public bool CheckoutLicense(Guid ComponentID, out string strLicErrMessage, bool bSilent)
		{
			return CheckoutLicense(ComponentID, out strLicErrMessage, bSilent, null);
		}

		public bool CheckoutLicense(Guid ComponentID, out string strLicErrMessage, bool bSilent, IWin32Window parentWindow)
		{
			strLicErrMessage = "";
			
			IGCComponentDefinition iGCComponentDefinition = m_iGCComponentDefs.FindByComponentID(ComponentID);
			if (iGCComponentDefinition == null)
			{
				strLicErrMessage = Strings.GetString("ERR_NoComponent");
				return false;
			}
			
			if (iGCComponentDefinition.Licenses.Count == 0) 
			{
				strLicErrMessage = Strings.GetString("ERR_NoLicensesDefined");
				return false;
			}
			

			// The first attempt skips evaluation; only if it fails is the evaluation path tried.
			if (CheckoutLicense(iGCComponentDefinition, out strLicErrMessage, false, bSilent, parentWindow))
			{
				return true;
			}

			//Next try eval checkout
			strLicErrMessage = "";
			if (CheckoutLicense(iGCComponentDefinition, out strLicErrMessage, true, bSilent, parentWindow))
			{
				return true;
			}
			return false;
		}

			
		/// <summary>
		/// Takes no component ID and releases every checked-out license.
		/// </summary>
		public void CheckinLicense()
		{
			this.CheckinLicenses();
		}

		public int CheckedOutLicenseCount
		{
			get{return this.m_CheckedOutLicenses.Count;}
		}
		/// <summary>
		/// CheckinLicenses passes false because removing entries while enumerating the table's
		/// values would break the enumerator; it clears the table afterwards instead.
		/// </summary>
		private void CheckinLicense(Guid componentID, bool bRemoveFromHashTable)
		{
			if (m_CheckedOutLicenses.Count == 0)
				return;
			if (!m_CheckedOutLicenses.ContainsKey(componentID))
				return;
		
			GCCheckoutInfo gcCheckOutInfo = m_CheckedOutLicenses[componentID] as GCCheckoutInfo;
			if (gcCheckOutInfo == null)
				return;
			if (gcCheckOutInfo.m_bFloating)
			{
				if (gcCheckOutInfo.m_sLockFile != null)
				{
					gcCheckOutInfo.m_sLockFile.Close();
					File.Delete(gcCheckOutInfo.m_strLockFile);
				}
				if (gcCheckOutInfo.m_sDependentLockFile != null)
				{
					gcCheckOutInfo.m_sDependentLockFile.Close();
					File.Delete(gcCheckOutInfo.m_strDependentLockFile);
				}
			}
		
			// Failures from the utility's check-in are ignored so the record can still be removed.
			try
			{
				if (m_iGCUtil != null)
				{
					m_iGCUtil.CheckinLicense(gcCheckOutInfo.m_strLockFile,gcCheckOutInfo.m_strDependentLockFile);
				}
			}
			catch{}

			if (bRemoveFromHashTable)
			{
				try
				{
					m_CheckedOutLicenses.Remove(componentID);
				}
				catch
				{
				}
			}
			
		}
		
		public void CheckinLicense(Guid componentID)
		{
			this.CheckinLicense(componentID,true);
		}
		public virtual void Dispose()
		{
			this.CheckinLicenses();
		}

		public void CheckinLicenses()
		{
			foreach(GCCheckoutInfo gcCheckOutInfo in m_CheckedOutLicenses.Values)
			{
				this.CheckinLicense(gcCheckOutInfo.m_iGCComponentDefinition.ComponentID,false);
			}
			m_CheckedOutLicenses.Clear();
		}

		public bool ControlsLockFile(string strLockFile)
		{
			foreach(GCCheckoutInfo gcCheckOutInfo in m_CheckedOutLicenses.Values)
			{
				// The comparison ignores case and looks only at the main lock file. Records
				// without a lock file hold an empty path, so an empty argument matches them.
				if (String.Compare(strLockFile, gcCheckOutInfo.m_strLockFile,true) == 0)
					return true;
			}
			return false;
		}
	}
}
