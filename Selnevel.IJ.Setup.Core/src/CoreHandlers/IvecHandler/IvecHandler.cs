/*
 * Exchanges request strings with a printer through either a PU2 or PU3 wrapper, chosen by the
 * generic type T, and reads tagged values out of the replies through the XML parse wrapper. Each
 * public method formats a request and hands it to a retry loop. Each attempt opens a session,
 * applies the connection parameters and control URL, writes, and reads with a timeout. It then
 * checks that the reply names the matching response operation with a success result, and closes
 * any session it opened. Configuration writes are wrapped in a start job, set configuration and
 * end job sequence inside one session, with the job ID taken from the start job reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler
{
	/// <summary>
	/// Plain holder for one ink entry with no validation; InkOrder defaults to 0.
	/// </summary>
	public class InkInfoData : IInkInfoData
	{
		public string InkColorName { get; set; }

		public string InkStatus { get; set; }

		public int InkOrder { get; set; }
	}

	/// <summary>
	/// Contains the common data of ivec
	/// </summary>
	internal class IvecHandler<T> : IIvecHandler where T : class
	{
		/// <summary>
		/// Parses every request and reply string; when null, every parse fails and so every
		/// exchange fails.
		/// </summary>
		private readonly ICnclxmlWrapper cnclxmlWrapper;
		/// <summary>
		/// Only one of the two PU wrappers is set, the one matching T; the other stays null.
		/// </summary>
		private readonly ICnmpu2Wrapper cnmpu2Wrapper;
		private readonly ICnmpu3Wrapper cnmpu3Wrapper;
		/// <summary>
		/// Connection parameters passed to PrepareCommunication: for PU2 the first element is used
		/// as the IP, for PU3 one element is a port name and two are device info values.
		/// </summary>
		private readonly List<string> ivecSetData;
		/// <summary>
		/// Supplies the try count, retry wait and read timeout; it stays null when T is neither
		/// wrapper type, which makes every public call return false.
		/// </summary>
		private readonly IPrinterCommInfo ivecSettingInfo;

		internal IvecHandler(ICnclxmlWrapper cnclxmlWrapper, T cnmpuWrpper, List<string> ivecSetData,
			IIvecSettingInfo ivecSettingInfo)
		{
			this.cnclxmlWrapper = cnclxmlWrapper;
			this.ivecSetData = ivecSetData;

			// The same typeof(T) test is repeated in every wrapper-facing method; a T that is
			// neither interface leaves both wrappers and the settings null.
			if (typeof(T) == typeof(ICnmpu2Wrapper))
			{
				this.cnmpu2Wrapper = (ICnmpu2Wrapper)(object)cnmpuWrpper;
				this.ivecSettingInfo = ivecSettingInfo.PU2IvecSettingInfo;
			}
			else if (typeof(T) == typeof(ICnmpu3Wrapper))
			{
				this.cnmpu3Wrapper = (ICnmpu3Wrapper)(object)cnmpuWrpper;
				this.ivecSettingInfo = ivecSettingInfo.PU3IvecSettingInfo;
			}
		}

		/// <summary>
		/// Sends the device-service set-configuration request outside a job and succeeds only when
		/// a reply carries the expected IJ operation with a success response.
		/// </summary>
		public bool SetConfigurationWithoutStartJob(string mainStatus, string supportParam, string currentSupportCode,
			Predicate<Dictionary<string, List<string>>> filter = null)
		{
			var sendData = string.Format(CultureInfo.CurrentCulture,
				CoreConstants.IvecFormatSetConfigurationWithoutStartJob,
				CoreConstants.IvecServiceType_Device,
				mainStatus,
				supportParam,
				currentSupportCode);

			var originList = new List<string>()
			{
				CoreConstants.IvecTagIjOperation,
				CoreConstants.IvecTagIjResponse
			};

			Dictionary<string, List<string>> readOriginListWithIvecTag;

			// The check is passed as the filter, so a reply with a non-success response counts as
			// a failed attempt and triggers another round trip rather than an immediate false.
			if (!this.IvecCommunication(
				originList,
				CoreConstants.IvecServiceType_Device,
				sendData,
				out readOriginListWithIvecTag,
				this.IsSetConfigurationWithoutStartJobSuccess))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Requests status from the device service; ivecTagList names the tags to extract, and the
		/// optional filter can reject a reply so that it is fetched again.
		/// </summary>
		public bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag,
			Predicate<Dictionary<string, List<string>>> filter = null)
		{
			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatGetStatus,
				CoreConstants.IvecServiceType_Device);

			if (!this.IvecCommunication(
				ivecTagList,
				CoreConstants.IvecServiceType_Device,
				sendData,
				out readDataListWithIvecTag, filter))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same as GetDeviceServiceStatus but addresses the print service in both the request and
		/// the response check.
		/// </summary>
		public bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null)
		{
			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatGetStatus, CoreConstants.IvecServiceType_Print);

			if (!this.IvecCommunication(
				ivecTagList,
				CoreConstants.IvecServiceType_Print,
				sendData,
				out readDataListWithIvecTag, filter))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Uses the get-configuration request format for the device service; extraction, filter and
		/// retry behave as in the status calls.
		/// </summary>
		public bool GetDeviceServiceConfiguration(
			List<string> ivecTagList,
			out Dictionary<string, List<string>> readDataListWithIvecTag,
			Predicate<Dictionary<string, List<string>>> filter = null)
		{
			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatGetConfiguration,
				CoreConstants.IvecServiceType_Device);

			if (!this.IvecCommunication(
				ivecTagList,
				CoreConstants.IvecServiceType_Device,
				sendData,
				out readDataListWithIvecTag, filter))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes one value at tagPath inside a job; tagPath and param must be non-empty or every
		/// attempt fails without the set request being sent.
		/// </summary>
		public bool SetDeviceServiceConfiguration(string tagPath, string param)
		{
			if (!this.IvecSetConfigurationWithJob(CoreConstants.IvecServiceType_Device, tagPath, param))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reports which tags appear in the device capability reply rather than their values: each
		/// requested tag maps to true when found and false when absent.
		/// </summary>
		public bool GetDeviceServiceCapability(List<string> ivecTagList,
			out Dictionary<string, bool> readDataListWithIvecTag)
		{
			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatGetCapability,
				CoreConstants.IvecServiceType_Device);

			if (!this.IvecCommunicationGetCapability(
				ivecTagList,
				CoreConstants.IvecServiceType_Device,
				sendData,
				out readDataListWithIvecTag))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Implements the prototype connection to execute GetStatus.
		/// It connects to the printer by ivecSettingInfo and ivecSetData,then reads the data in the specified tag obtained in argument.
		/// </summary>
		/// <returns>If successful, returns true, otherwise, returns false</returns>
		private bool IvecCommunication(
			List<string> ivecTagList,
			string serviceType,
			string writeIvecData,
			out Dictionary<string, List<string>> readDataListWithIvecTag,
			Predicate<Dictionary<string, List<string>>> filter = null)
		{
			// Reset first so callers get an empty dictionary, not null, on any false return.
			readDataListWithIvecTag = new Dictionary<string, List<string>>();

			string readIvecData = null;
			if (ivecTagList == null || this.ivecSettingInfo == null || this.ivecSetData == null)
			{
				return false;
			}

			// Up to PuConnectionTryCount attempts with a wait between them; e.g. a count of 3
			// gives at most three round trips and two sleeps. A count of 0 or less skips the loop
			// and returns false.
			for (var count = 1; count <= this.ivecSettingInfo.PuConnectionTryCount; count++)
			{
				// Execution of prototype
				if (this.ReadIvecDataWithoutJobWrapper(this.ivecSetData, writeIvecData, ref readIvecData, serviceType))
				{
					var tmpReadDataListWithIvecTag = new Dictionary<string, List<string>>();

					// Tags not found in the reply are left out of the result instead of mapping to
					// an empty list; a tag listed twice and found twice makes Dictionary.Add throw
					// ArgumentException.
					foreach (var ivecTag in ivecTagList)
					{
						List<string> parseStringList;
						if (this.IvecDataParse(readIvecData, ivecTag, out parseStringList))
						{
							tmpReadDataListWithIvecTag.Add(ivecTag, parseStringList);
						}
					}

					// A reply the filter rejects uses up an attempt, so the next pass opens a new
					// session and asks again.
					if (filter == null || filter != null && filter(tmpReadDataListWithIvecTag))
					{
						// Copy to an object to be answered
						readDataListWithIvecTag = tmpReadDataListWithIvecTag;
						return true;
					}
				}

				// No sleep after the last attempt, so failure is reported without a trailing wait.
				if (count < this.ivecSettingInfo.PuConnectionTryCount)
				{
					Thread.Sleep(this.ivecSettingInfo.PuConnectionRetryWaitTime);
				}
			}

			return false;
		}

		/// <summary>
		/// Same retry pattern as IvecCommunication, but each attempt runs a full start job, set
		/// configuration and end job sequence in its own session.
		/// </summary>
		private bool IvecSetConfigurationWithJob(string serviceType, string tagPath, string param)
		{
			if (this.ivecSettingInfo == null || this.ivecSetData == null)
			{
				return false;
			}

			for (var count = 1; count <= this.ivecSettingInfo.PuConnectionTryCount; count++)
			{
				// Execution of prototype
				if (this.SetConfigurationWithJobWrapper(this.ivecSetData, serviceType, tagPath, param))
				{
					return true;
				}

				if (count < this.ivecSettingInfo.PuConnectionTryCount)
				{
					Thread.Sleep(this.ivecSettingInfo.PuConnectionRetryWaitTime);
				}
			}

			return false;
		}

		/// <summary>
		/// Capability variant of IvecCommunication: it takes no filter, and the first successful
		/// exchange is final however many tags it contains.
		/// </summary>
		private bool IvecCommunicationGetCapability(
			List<string> ivecTagList,
			string serviceType,
			string writeIvecData,
			out Dictionary<string, bool> readDataListWithIvecTag)
		{
			readDataListWithIvecTag = new Dictionary<string, bool>();

			string readIvecData = null;
			if (ivecTagList == null || this.ivecSettingInfo == null || this.ivecSetData == null)
			{
				return false;
			}

			for (var count = 1; count <= this.ivecSettingInfo.PuConnectionTryCount; count++)
			{
				// Execution of prototype
				if (this.ReadIvecDataWithoutJobWrapper(this.ivecSetData, writeIvecData, ref readIvecData, serviceType))
				{
					// Every requested tag gets an entry, so the result has one key per distinct
					// tag; a duplicate tag throws from Dictionary.Add.
					foreach (var ivecTag in ivecTagList)
					{
						List<string> parseStringList;
						if (this.IvecDataParse(readIvecData, ivecTag, out parseStringList))
						{
							readDataListWithIvecTag.Add(ivecTag, true);
						}
						else
						{
							readDataListWithIvecTag.Add(ivecTag, false);
						}
					}

					return true;
				}

				if (count < this.ivecSettingInfo.PuConnectionTryCount)
				{
					Thread.Sleep(this.ivecSettingInfo.PuConnectionRetryWaitTime);
				}
			}

			return false;
		}

		// This method corresponds to GetStatus and GetCapability that does not transmit Job
		private bool ReadIvecDataWithoutJobWrapper(List<string> parameter, string writeIvecData, ref string ivecData, string serviceType)
		{
			// One session per attempt: opened, addressed, used for a single write and read, then
			// closed whether or not the exchange succeeded; ivecData is only overwritten on
			// success.
			var isOpenPrinterSuccess = false;

			IntPtr handle;
			if (!this.GetSessionHandle(out handle))
			{
				return false;
			}

			string readIvecData;
			if (this.PrepareCommunication(handle, parameter))
			{
				if (this.IsSuccessWriteAndReadIvec(handle, writeIvecData, out readIvecData, serviceType))
				{
					ivecData = readIvecData;
					isOpenPrinterSuccess = true;
				}
			}

			this.CloseSessionHandle(handle);
			return isOpenPrinterSuccess;
		}

		// The method of communication processing when operating the device
		private bool SetConfigurationWithJobWrapper(List<string> parameter, string serviceType, string tagPath, string param)
		{
			// All three job steps run on one handle, and the job ID read from the start reply is
			// passed to the later two.
			var isSuccess = false;

			IntPtr handle;
			if (!this.GetSessionHandle(out handle))
			{
				return false;
			}

			string jobID;
			if (this.PrepareCommunication(handle, parameter))
			{
				// Job Start -> Set configuration -> Job End
				if (this.SendStartJob(handle, serviceType, out jobID))
				{
					if (this.SendSetConfiguration(handle, serviceType, jobID, tagPath, param))
					{
						isSuccess = true;
					}

					// End job is sent whenever start job succeeded, including after a failed set;
					// its result does not change the return value.
					this.SendEndJob(handle, serviceType, jobID);
				}
			}

			this.CloseSessionHandle(handle);
			return isSuccess;
		}

		/// <summary>
		/// Closes through the wrapper that matches T; for a zero handle or a missing wrapper it
		/// returns false and closes nothing.
		/// </summary>
		private bool CloseSessionHandle(IntPtr handle)
		{
			if (typeof(T) == typeof(ICnmpu2Wrapper))
			{
				if (this.cnmpu2Wrapper == null || handle == IntPtr.Zero)
				{
					return false;
				}

				this.cnmpu2Wrapper.Pu2Close(handle);
			}
			else if (typeof(T) == typeof(ICnmpu3Wrapper))
			{
				if (this.cnmpu3Wrapper == null || handle == IntPtr.Zero)
				{
					return false;
				}

				this.cnmpu3Wrapper.Pu3Close(handle);
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Opens a session with the wrapper matching T; a zero handle from Open counts as failure,
		/// so callers never receive IntPtr.Zero together with true.
		/// </summary>
		private bool GetSessionHandle(out IntPtr handle)
		{
			handle = default(IntPtr);

			if (typeof(T) == typeof(ICnmpu2Wrapper))
			{
				if (this.cnmpu2Wrapper == null)
				{
					return false;
				}

				handle = this.cnmpu2Wrapper.Pu2Open();
				if (handle == IntPtr.Zero)
				{
					return false;
				}
			}
			else if (typeof(T) == typeof(ICnmpu3Wrapper))
			{
				if (this.cnmpu3Wrapper == null)
				{
					return false;
				}

				handle = this.cnmpu3Wrapper.Pu3Open();
				if (handle == IntPtr.Zero)
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Addresses the opened session: PU2 uses the HTTP interface and an IP, PU3 a port name or
		/// a device info pair, and both then set the control URL. Any non-success wrapper code
		/// stops with false.
		/// </summary>
		private bool PrepareCommunication(IntPtr handle, List<string> parameter)
		{
			if (handle == IntPtr.Zero || parameter == null)
			{
				return false;
			}

			if (typeof(T) == typeof(ICnmpu2Wrapper))
			{
				if (this.cnmpu2Wrapper == null)
				{
					return false;
				}

				// Only the first parameter is read; an empty list yields a null IP that is passed
				// on to Pu2SetIP unchanged.
				var ip = parameter?.FirstOrDefault();
				if (this.cnmpu2Wrapper.Pu2SetIF(handle, Cnmpu2IfType.CNMPU2_IFTYPE_HTTP) !=
					Cnmpu2Error.CNMPU2_ERR_SUCCESS)
				{
					return false;
				}

				if (this.cnmpu2Wrapper.Pu2SetIP(handle, ip) !=
					Cnmpu2Error.CNMPU2_ERR_SUCCESS)
				{
					return false;
				}

				if (this.cnmpu2Wrapper.Pu2SetUrl(handle, CoreConstants.CnmpuUrlControl) !=
					Cnmpu2Error.CNMPU2_ERR_SUCCESS)
				{
					return false;
				}
			}
			else if (typeof(T) == typeof(ICnmpu3Wrapper))
			{
				if (this.cnmpu3Wrapper == null)
				{
					return false;
				}

				// The parameter count selects the addressing mode: one value goes to
				// Pu3SetPortName, two to Pu3SetDeviceInfo, and any other count fails before the
				// URL is set.
				if (parameter.Count == 1)
				{
					var udiOrGroupAlias = parameter.ElementAtOrDefault(0);
					if (this.cnmpu3Wrapper.Pu3SetPortName(handle, udiOrGroupAlias) !=
						Cnmpu3Error.CNMPU3_ERR_SUCCESS)
					{
						return false;
					}
				}
				else if (parameter.Count == 2)
				{
					var country = parameter.ElementAtOrDefault(0);
					var value = parameter.ElementAtOrDefault(1);

					if (this.cnmpu3Wrapper.Pu3SetDeviceInfo(handle, country, value) !=
						Cnmpu3Error.CNMPU3_ERR_SUCCESS)
					{
						return false;
					}
				}
				else
				{
					return false;
				}

				if (this.cnmpu3Wrapper.Pu3SetUrl(handle, CoreConstants.CnmpuUrlControl) !=
					Cnmpu3Error.CNMPU3_ERR_SUCCESS)
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the job ID from the start job reply under a tag formatted with the service type;
		/// the parse only succeeds with at least one value, so a true result carries the first
		/// value found.
		/// </summary>
		private bool SendStartJob(IntPtr handle, string serviceType, out string jobID)
		{
			jobID = null;

			if (handle == IntPtr.Zero || string.IsNullOrEmpty(serviceType))
			{
				return false;
			}

			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatStartJob, serviceType);

			string readData;
			if (this.IsSuccessWriteAndReadIvec(handle, sendData, out readData, serviceType))
			{
				var tag = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecTagDeviceJobID, serviceType);

				List<string> parseStringList;
				if (this.IvecDataParse(readData, tag, out parseStringList))
				{
					jobID = parseStringList?.FirstOrDefault();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// All five inputs must be present; the reply is checked like any other exchange, so only a
		/// matching response operation with success counts.
		/// </summary>
		private bool SendSetConfiguration(IntPtr handle, string serviceType, string jobID, string tagPath, string param)
		{
			if (handle == IntPtr.Zero || string.IsNullOrEmpty(serviceType) || string.IsNullOrEmpty(jobID) || string.IsNullOrEmpty(tagPath) || string.IsNullOrEmpty(param))
			{
				return false;
			}

			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatSetConfiguration, serviceType, jobID, tagPath, param);

			string readData;
			return this.IsSuccessWriteAndReadIvec(handle, sendData, out readData, serviceType);
		}

		/// <summary>
		/// Closes the job opened by SendStartJob on the same handle and service type.
		/// </summary>
		private bool SendEndJob(IntPtr handle, string serviceType, string jobID)
		{
			if (handle == IntPtr.Zero || string.IsNullOrEmpty(serviceType) || string.IsNullOrEmpty(jobID))
			{
				return false;
			}

			var sendData = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecFormatEndJob, serviceType, jobID);

			string readData;
			return this.IsSuccessWriteAndReadIvec(handle, sendData, out readData, serviceType);
		}

		/// <summary>
		/// A single write followed by a read bounded by PuConnectionTimeout; a transport success is
		/// still rejected unless IsSuccessIvecOperation accepts the reply.
		/// </summary>
		private bool IsSuccessWriteAndReadIvec(IntPtr handle, string writeIvecData, out string readIvecData, string serviceType)
		{
			readIvecData = null;

			if (handle == IntPtr.Zero || string.IsNullOrEmpty(writeIvecData))
			{
				return false;
			}

			if (typeof(T) == typeof(ICnmpu2Wrapper))
			{
				if (this.cnmpu2Wrapper == null)
				{
					return false;
				}

				if (this.cnmpu2Wrapper.Pu2Write(handle, writeIvecData) !=
					Cnmpu2Error.CNMPU2_ERR_SUCCESS)
				{
					return false;
				}

				if (this.cnmpu2Wrapper.Pu2Read(handle, out readIvecData,
						this.ivecSettingInfo.PuConnectionTimeout) !=
					Cnmpu2Error.CNMPU2_ERR_SUCCESS)
				{
					return false;
				}
			}
			else if (typeof(T) == typeof(ICnmpu3Wrapper))
			{
				if (this.cnmpu3Wrapper == null)
				{
					return false;
				}

				if (this.cnmpu3Wrapper.Pu3Write(handle, writeIvecData) !=
					Cnmpu3Error.CNMPU3_ERR_SUCCESS)
				{
					return false;
				}

				// The PU3 path also rejects an empty reply here; for PU2 an empty reply is caught
				// by IsSuccessIvecOperation instead.
				if (this.cnmpu3Wrapper.Pu3Read(handle, out readIvecData,
						this.ivecSettingInfo.PuConnectionTimeout) !=
					Cnmpu3Error.CNMPU3_ERR_SUCCESS ||
					string.IsNullOrEmpty(readIvecData))
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return this.IsSuccessIvecOperation(writeIvecData, readIvecData, serviceType);
		}

		/// <summary>
		/// Matches the reply to the request: the operation named in the written data, with Response
		/// appended, must equal the reply's operation value, and the response tag for the service
		/// type must hold the success constant.
		/// </summary>
		private bool IsSuccessIvecOperation(string ivecWriteData, string ivecReadData, string serviceType)
		{
			if (string.IsNullOrEmpty(ivecWriteData) ||
				string.IsNullOrEmpty(ivecReadData) ||
				string.IsNullOrEmpty(serviceType))
			{
				return false;
			}

			string targetOperation;
			if (!this.GetIvecOperation(ivecWriteData, out targetOperation))
			{
				return false;
			}

			// For example, a written operation value Abc is accepted only when the reply's
			// operation is AbcResponse.
			var targetResponseOperation = targetOperation + "Response";
			var responseTag = string.Format(CultureInfo.CurrentCulture, CoreConstants.IvecTagDeviceResponse,
				serviceType);
			List<string> operationList;
			List<string> responseList;
			if (this.IvecDataParse(ivecReadData, CoreConstants.IvecTagDeviceOperation, out operationList) &&
				this.IvecDataParse(
					ivecReadData, responseTag, out responseList))
			{
				var operation = operationList?.FirstOrDefault();
				var response = responseList?.FirstOrDefault();

				if (operation == targetResponseOperation && response == CoreConstants.IvecResponseParamSuccess)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Extracts the operation name from the outgoing request with the same parser used for
		/// replies; returns false when the request has no operation tag.
		/// </summary>
		private bool GetIvecOperation(string ivecWriteData, out string targetOperation)
		{
			targetOperation = string.Empty;
			List<string> parseStringList;
			if (this.IvecDataParse(
				ivecWriteData, CoreConstants.IvecTagDeviceOperation, out parseStringList))
			{
				targetOperation = parseStringList?.FirstOrDefault();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Converts both strings to UTF-8 bytes for IvecXmlParse and decodes each returned match
		/// back to a string. It returns false with an empty list when the wrapper is null, parsing
		/// fails or nothing matches, so a true result always has at least one entry.
		/// </summary>
		private bool IvecDataParse(string ivecData, string target, out List<string> parseStringList)
		{
			parseStringList = new List<string>();

			if (this.cnclxmlWrapper == null)
			{
				return false;
			}

			List<byte[]> parseByteList;
			if (!this.cnclxmlWrapper.IvecXmlParse(
					Encoding.UTF8.GetBytes(ivecData),
					Encoding.UTF8.GetBytes(target),
					out parseByteList) ||
				parseByteList == null ||
				parseByteList?.Count == 0)
			{
				return false;
			}

			foreach (var byteData in parseByteList)
			{
				parseStringList.Add(Encoding.UTF8.GetString(byteData));
			}

			return true;
		}

		/// <summary>
		/// Filter for SetConfigurationWithoutStartJob: both the IJ operation and IJ response tags
		/// must be present, and their first values must equal the expected response operation and
		/// the success constant.
		/// </summary>
		private bool IsSetConfigurationWithoutStartJobSuccess(Dictionary<string, List<string>> readDataListWithIvecTag)
		{
			if (readDataListWithIvecTag == null)
			{
				return false;
			}

			List<string> operationList;
			List<string> responseList;
			if (!readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagIjOperation, out operationList)
				||
				!readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagIjResponse, out responseList)
			)
			{
				return false;
			}

			if (operationList?.FirstOrDefault() != CoreConstants.IvecSetConfigurationWithoutStartJobResponseOperation
				||
				responseList?.FirstOrDefault() != CoreConstants.IvecResponseParamSuccess
				)
			{
				return false;
			}

			return true;
		}
	}
}
