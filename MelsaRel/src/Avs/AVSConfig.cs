/*
 * Declares the protobuf-net enums for AVS configuration messages: result statuses, command and
 * response message kinds, and supported assistant locales. Their numeric values are what protobuf
 * encodes on the wire, so they must stay in line with the peer's schema.
 */
using ProtoBuf;

namespace Avs
{
	[ProtoContract]
	public enum AVSConfigStatus
	{
		Success = 0,
		InvalidParam = 1,
		InvalidState = 2,
		SignedIn = 3,
		SignedOut = 4
	}

	[ProtoContract]
	public enum AVSConfigMsgType
	{
		/// <summary>
		/// Each command kind has a matching response kind. Renumbering any member changes how
		/// existing messages decode.
		/// </summary>
		TypeCmdGetDetails = 0,
		TypeRespGetDetails = 1,
		TypeCmdSetConfig = 2,
		TypeRespSetConfig = 3,
		TypeCmdSignInStatus = 4,
		TypeRespSignInStatus = 5,
		TypeCmdSignOut = 6,
		TypeRespSignOut = 7,
		TypeCmdGetDeviceInfo = 8,
		TypeRespGetDeviceInfo = 9,
		TypeCmdSetSORAudioCue = 10,
		TypeRespSetSORAudioCue = 12,
		TypeCmdSetEORAudioCue = 13,
		TypeRespSetEORAudioCue = 14,
		TypeCmdSetAssistantLang = 15,
		TypeRespSetAssistantLang = 16,
		TypeCmdSetUserVisibleName = 17,
		TypeRespSetUserVisibleName = 18,
		TypeCmdSetVolume = 19,
		TypeRespSetVolume = 20

	}


	[ProtoContract]
	public enum Locale
	{
		/// <summary>
		/// ProtoEnum Name gives each locale its underscore spelling as the schema name, while the
		/// integer remains the encoded value.
		/// </summary>
		[ProtoEnum(Name = "de_DE")]       deDE = 0,
		[ProtoEnum(Name = "en_AU")]       enAU = 1,
		[ProtoEnum(Name = "en_CA")]       enCA = 2,
		[ProtoEnum(Name = "en_GB")]       enGB = 3,
		[ProtoEnum(Name = "en_IN")]       enIN = 4,
		[ProtoEnum(Name = "en_US")]       enUS = 5,
		[ProtoEnum(Name = "es_ES")]       esES = 6,
		[ProtoEnum(Name = "es_MX")]       esMX = 7,
		[ProtoEnum(Name = "es_US")]       esUS = 8,
		[ProtoEnum(Name = "fr_CA")]       frCA = 9,
		[ProtoEnum(Name = "fr_FR")]       frFR = 10,
		[ProtoEnum(Name = "hi_IN")]       hiIN = 11,
		[ProtoEnum(Name = "it_IT")]       itIT = 12,
		[ProtoEnum(Name = "ja_JP")]       jaJP = 13,
		[ProtoEnum(Name = "pt_BR")]       ptBR = 14
	}
}
