using System.Net;
using System.Security;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// Keeps the password in a SecureString. Its value, as it goes to the plugin, is the password
/// encrypted with PasswordEncryptionHelper.
/// </summary>
public class PasswordSetting : ValueSetting<SecureString>
{
	public SecureString Password
	{
		get => Value;
		set => Value = value;
	}

	public PasswordSetting([NotNull] ItemDescription argDescription, [NotNull] SecureString argPassword)
		: base(argDescription, argPassword, "Password")
	{
	}

	public override ItemWcf ToWcf()
	{
		return new PasswordItemWcf(Description.ToWcf(), (string)GetValue());
	}

	public override object GetValue()
	{
		return PasswordEncryptionHelper.Encrypt(new NetworkCredential("", (SecureString)base.GetValue()).Password);
	}

	/// <summary>
	/// Takes the encrypted password.
	/// </summary>
	public override void SetValue(object argValue)
	{
		base.SetValue(PasswordEncryptionHelper.Decrypt((string)argValue).ToSecureString());
	}
}
