/*
 * Validates a license file and records who it is licensed to. validate finds the file through
 * findLicense, decodes it as UTF-8 and cuts out the first license tag, which goes to
 * setLicensedUserFrom. It then checks an MD4 hex hash of that tag against the file's signature
 * value. Last, it requires the upgrade expiry date to be no earlier than the build's release date.
 * UpgradeRequiredException passes through unchanged; any other failure is rewrapped with an "error
 * validating license" prefix.
 */
using System;
using System.IO;
using System.Text;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.utils.helpers;
using ibex4.versioning;

namespace ibex4.licensing
{
	class InternalGenerator : OldGenerator
		{
		private static String EXACT_DATE_FORMAT = "yyyy-MM-dd";

		/// <summary>
		/// Sets the user string at most once, keeping any _licensedUser already set. From email='x'
		/// number='42' it yields x[42]. A missing or empty attribute is left out, and a null or
		/// empty tag leaves the field unchanged.
		/// </summary>
		private void setLicensedUserFrom(String tag) 
	    {
			if  (_licensedUser != null)
				return;
			
			StringBuilder user = new StringBuilder();						    
			if (tag == null || tag.Length == 0)	    
				return;
	
			String emailLabel = "email='";
			int index = tag.IndexOf(emailLabel);	
			int end;
			if  (index != -1) 
			{
				index += emailLabel.Length;
				end = tag.IndexOf("'", index);
				if  (end != -1 && end > index) 
				{
					user.Append(tag.Substring(index, (end - index)));
				}
			}
			
			String numberLabel = "number='";
			index = tag.IndexOf(numberLabel);	
			if  (index != -1) 
			{
				index += numberLabel.Length;
				end = tag.IndexOf("'", index);
				if  (end != -1 && end > index) 
				{
					user.Append("[").Append(tag.Substring(index, (end - index))).Append("]");
				}
			}			
			
			_licensedUser = user.ToString();
		}

		public void validate()
		{
			try 
			{
				String licenseTagStart = "<license ";
				String licenseTagEnd   = "/>";
				
				String signatureValueLabel = "signature value='";
				String signatureValueEnd   = "'/>";
	    
				FileStream licenseFile = findLicense();
				if  (licenseFile == null) 
				{
					string fn = Generator.getLicenseFileLocation();
					// A location that does not start with a drive letter and colon gets the
					// current directory in front, only so the error message shows a full path.
					if  (fn != null && fn.Length > 2 && fn[1] != ':' ) 
					{
						fn = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + fn;
					}
					throw new Exception("license file not found, looked at " + fn);
				}
	    
				byte[] fileContents = new byte[licenseFile.Length];
				licenseFile.Read(fileContents, 0, fileContents.Length);
				licenseFile.Close();
	    
				int utf8Count = UTF8Encoding.UTF8.GetCharCount(fileContents);
				char[] chars = new char[utf8Count];
				UTF8Encoding.UTF8.GetChars(fileContents, 0, utf8Count, chars, 0);			
				String buffer = new String(chars);

				int licenseTagBegin = buffer.IndexOf(licenseTagStart);
				if  (licenseTagBegin < 0) 
				{
					throw new Exception("license file is not in valid format(1)");
				}
				int licenseTagFinish = buffer.IndexOf(licenseTagEnd, licenseTagBegin);
				if  (licenseTagFinish < 0) 
				{
					throw new Exception("license file is not in valid format(2)");
				}
				
				// The tag runs from its opening through the closing />, and this exact text is
				// what gets hashed below.
				String licenseTag = buffer.Substring(licenseTagBegin, (licenseTagFinish + licenseTagEnd.Length) - licenseTagBegin);			    
			   
				setLicensedUserFrom(licenseTag);
		    
				
				// The signature is searched in the whole buffer, not inside the tag. For signature
				// value='ab12'/> the slice starts just after the label and has length 4.
				int signatureValueBegin = buffer.IndexOf(signatureValueLabel);
				if  (signatureValueBegin < 0) 
				{
					throw new Exception("license file is not in valid format(3)");
				}
				int signatureValueFinish = buffer.IndexOf(signatureValueEnd, signatureValueBegin);
				if  (signatureValueFinish < 0) 
				{
					throw new Exception("license file is not in valid format(4)");
				}
				
				int start  = signatureValueBegin + signatureValueLabel.Length;				
				int length = signatureValueFinish - signatureValueBegin - signatureValueLabel.Length;			    
				String licenseSignature = buffer.Substring(start, length);			    
	    
				String computedSignature = new MD4().GetHexHashFromString(licenseTag);

				bool validLicense = false;			
				// The comparison is case-sensitive, so the stored hex must match the letter case
				// of the computed hash.
				validLicense = (0 == String.Compare(computedSignature, licenseSignature, false));

				if (!validLicense) 
				{
					throw new Exception("license is not valid");
				}

				RegexWrapper free_upgrades = new RegexWrapper("free-upgrades-until='(\\d\\d\\d\\d-\\d\\d-\\d\\d)'");
				RegexWrapper issue_date    = new RegexWrapper("issue-date='(\\d\\d\\d\\d-\\d\\d-\\d\\d)'");
			    
				DateTime exp_date   = DateTime.Today;
				IFormatProvider NZ_format = ByteHelper.NZFormat;
				string exp_raw_data = null;
				try 
				{				
					// free-upgrades-until wins when present; otherwise the issue date plus three
					// months is the expiry. Any failure here, including a malformed date, becomes
					// the same IbexException.
					if (free_upgrades.getIsMatch(licenseTag)) 
					{						
						RegexResult res = free_upgrades.execute(licenseTag);
						exp_raw_data = res.value(0,1);
						exp_date = DateTime.ParseExact(exp_raw_data, EXACT_DATE_FORMAT, NZ_format);												
					} 
					else if (issue_date.getIsMatch(licenseTag)) 
					{
						RegexResult res = issue_date.execute(licenseTag);
						exp_raw_data = res.value(0,1);
						exp_date = DateTime.ParseExact(exp_raw_data, EXACT_DATE_FORMAT, NZ_format);						
						exp_date = exp_date.AddMonths(3);				
					} 
					else 
					{
						throw new IbexException("Cannot determine license issue date from license file, please contact support@vendor.example");
					}
				} 
				catch(Exception)
				{
					throw new IbexException("Cannot determine license issue date from license file, please contact support@vendor.example");
				}

				DateTime build_date = DateTime.ParseExact(XVersion.BUILD_RELEASE_DATE, EXACT_DATE_FORMAT, NZ_format);			    

				// The comparison is strict, so an expiry on the release date itself still passes.
				if (exp_date < build_date) 
				{
					throw new UpgradeRequiredException("Your license allows free upgrades until " + exp_raw_data
						+ ", this version of Ibex was released on " + XVersion.BUILD_RELEASE_DATE
						+ ".  You must upgrade your license to run this version.");
				}
			} 
			catch (UpgradeRequiredException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new Exception("error validating license: " + ex.Message);
			}
		}
	}
}
