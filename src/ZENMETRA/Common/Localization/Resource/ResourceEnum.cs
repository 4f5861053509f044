/*
 * Keys for the localized resource strings of the Common project. The class attributes bind the
 * enum to the project name and to a resource base name with its Content type. Members marked with
 * NProjectErrorCode also carry a project error code, numbered 1 to 8 in declaration order and
 * separate from the enum value.
 */
using ZENMETRA.Common.Localization.Attributes;
using ZENMETRA.Common.ErrorRepository.Attributes;

namespace ZENMETRA.Common.Localization.Resource
{
	/// <summary>
	/// The project attribute receives this enum's own type along with the name "Common". The
	/// resource attribute pairs a base name with the Content type.
	/// </summary>
	[NProjectInitials("Common", typeof(ResourceEnum))]
	[NLanguageResource("ZENMETRA.Common.Localization.Resource.Content", typeof(ZENMETRA.Common.Localization.Resource.Content))]
	public enum ResourceEnum
	{
		/// <summary>
		/// Values are explicit and run without gaps from 0 to 121. A new member should take 122
		/// rather than reuse a number, because two names with the same value are indistinguishable
		/// at runtime.
		/// </summary>
		FieldIsRequired = 0,
		Database = 1,
		FileSystem = 2,
		/// <summary>
		/// Error code 1 is unrelated to the enum value 3; the two numberings advance independently.
		/// </summary>
		[NProjectErrorCode(1)]
		TypeInfoNotFound = 3,
		AtLeastOneValueRequired = 4,
		ErrorDetailsAre = 5,
		[NProjectErrorCode(2)]
		GuidAttrNotFoundInAsmInfo = 6,
		ErrorCode = 7,
		[NProjectErrorCode(3)]
		ErrInResEnumImpl = 8,
		[NProjectErrorCode(4)]
		ResourcePoolProviderNotInitialized = 9,
		/// <summary>
		/// These are resource keys, distinct from the LanguageTypeEnum members of the same names,
		/// whose values there are 0 and 1.
		/// </summary>
		Turkish = 10,
		English = 11,
		[NProjectErrorCode(5)]
		ErrorWhileFetchingMachineDomain = 12,
		[NProjectErrorCode(6)]
		ErrorRestartingService = 13,
		CollectionsStopped = 14,
		StoppingCollections = 15,
		ServiceRestartedSuccessfully = 16,
		ErrorCreatingDirectory = 17,
		CreateWriteNotAllowedForPath = 18,
		ValueMustBeGreaterThan = 19,
		InvalidDate = 20,
		InvalidDateFormat = 21,
		InvalidDurationFormat = 22,
		UnexpectedExpWhilePeriodicTask = 23,
		ApplicationIDNotFound = 24,
		ApplicationSecretKeyNotFound = 25,
		TitleNotFound = 26,
		DescriptionAttrNotFound = 27,
		ConAddrNotFoundOrErrorReading = 28,
		ServiceAddressIs = 29,
		/// <summary>
		/// Error codes resume at 7 because 1 to 6 are taken by earlier members, so a new coded
		/// member would take 9.
		/// </summary>
		[NProjectErrorCode(7)]
		ErrorStoppingService = 30,
		[NProjectErrorCode(8)]
		ErrorStartingService = 31,
		InvalidGuidFormatError = 32,
		GeneralSettings = 33,
		MailSettings = 34,
		General = 35,
		DefaultClient = 36,
		SMTP = 37,
		SmtpAddr  = 38,
		Exchange = 39,
		ExchAddr = 40,
		ExchVer = 41,

		/// <summary>
		/// From here most settings entries come in pairs: a name key, then a key ending in Desc
		/// with the next value, for example Host 62 and HostDesc 63.
		/// </summary>
		UseCloudControlService = 42,
		UseCloudControlServiceDesc = 43,
		CloudControlServiceAddr = 44,
		ConnectionString = 45,
		ConnectionStringDesc = 46,
		TraceSettings = 47,
		TraceSettingsDesc = 48,
		Trace = 49,
		TraceLevel = 50,
		TraceLevelDesc = 51,
		AutoFlush = 52,
		AutoFlushDesc = 53,
		EnableConsoleLog = 54,
		EnableConsoleLogDesc = 55,
		EnableFileLog = 56,
		EnableFileLogDesc = 57,
		EnableFluentDLog = 58,
		EnableFluentDLogDesc = 59,
		FluentDSettings = 60,
		FluentDSettingsDesc = 61,
		Host = 62,
		HostDesc = 63,
		Port = 64,
		PortDesc = 65,
		Tag = 66,
		TagDesc = 67,
		SendBufferSize = 68,
		SendBufferSizeDesc = 69,
		SendTimeout = 70,
		SendTimeoutDesc = 71,
		MaxSendQueue = 72,
		MaxSendQueueDesc = 73,
		LingerTime = 74,
		LingerTimeDesc = 75,
		NoDelay = 76,
		NoDelayDesc = 77,
		LingerEnabled = 78,
		LingerEnabledDesc = 79,
		FileLogPath = 80,
		FileLogPathDesc = 81,
		FileMaxSize = 82,
		FileMaxSizeDesc = 83,
		FileMaxCount = 84,
		FileMaxCountDesc = 85,
		EnableEventLog = 86,
		EnableEventLogDesc = 87,
		EventLogApplicationName = 88,
		EventLogApplicationNameDesc = 89,
		EventLogSourceName = 90,
		EventLogSourceNameDesc = 91,
		ServiceAddr = 92,
		ServiceAddrDesc = 93,
		RestServiceAddr = 94,
		RestServiceAddrDesc = 95,
		ServiceRegistrySettings = 96,
		ServiceRegistrySettingsDesc = 97,
		EnableServiceRegistry = 98,
		EnableServiceRegistryDesc = 99,
		ServiceRegistryType = 100,
		ServiceRegistryTypeDesc = 101,
		HeartBeatInterval = 102,
		HeartBeatIntervalDesc = 103,
		ServiceRegistryAddr = 104,
		ServiceRegistryAddrDesc = 105,
		EvictionDurationInSecs = 106,
		EvictionDurationInSecsDesc = 107,
		Services = 108,
		SwaggerDocAddress = 109,
		ServiceRegisterationId = 110,
		InternalMessagingSettings = 111,
		InternalMessagingSettingsDesc = 112,
		EnableClient = 113,
		EnableClientDesc = 114,
		KafkaAddr = 115,
		KafkaAddrDesc = 116,
		MessageRegistryServiceBaseAddr = 117,
		MessageRegistryServiceBaseAddrDesc = 118,
		/// <summary>
		/// This is a separate key from SwaggerDocAddress at 109; both names exist with different
		/// values.
		/// </summary>
		SwaggerDocAddr = 119,
		NetTcpServiceBaseAddr = 120,
		RestServiceBaseAddr = 121,
	}
}
