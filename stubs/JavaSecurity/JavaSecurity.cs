// Stands in for Java's java.security and java.security.spec classes (Mono.Android) that check a purchase
// signature: the same work done with .NET's own cryptography (System.Security.Cryptography).
using System;
using System.IO;
using System.Security.Cryptography;

namespace Java.Security
{
	/// <summary>java.security.PublicKey.</summary>
	public interface IPublicKey
	{
	}

	/// <summary>An RSA public key read from its X.509 encoding.</summary>
	sealed class RsaPublicKey : Java.Lang.Object, IPublicKey
	{
		internal readonly RSA Rsa;

		internal RsaPublicKey (RSA rsa)
		{
			Rsa = rsa;
		}
	}

	public class NoSuchAlgorithmException : Java.Lang.Throwable
	{
	}

	public class InvalidKeyException : Java.Lang.Throwable
	{
	}

	public class SignatureException : Java.Lang.Throwable
	{
	}

	/// <summary>java.security.KeyFactory: only "RSA" is known.</summary>
	public sealed class KeyFactory : Java.Lang.Object
	{
		KeyFactory ()
		{
		}

		public static KeyFactory GetInstance (string algorithm)
		{
			if (algorithm != "RSA")
				throw new NoSuchAlgorithmException ();
			return new KeyFactory ();
		}

		/// <summary>Reads an X.509 SubjectPublicKeyInfo; anything else throws InvalidKeySpecException.</summary>
		public IPublicKey GeneratePublic (Spec.X509EncodedKeySpec keySpec)
		{
			RSA rsa = RSA.Create ();
			try {
				int read;
				rsa.ImportSubjectPublicKeyInfo (keySpec.Encoded, out read);
			} catch (CryptographicException) {
				rsa.Dispose ();
				throw new Spec.InvalidKeySpecException ();
			}
			return new RsaPublicKey (rsa);
		}
	}

	/// <summary>java.security.Signature, verifying only: "SHA1withRSA" is PKCS#1 v1.5 over SHA-1.</summary>
	public sealed class Signature : Java.Lang.Object
	{
		readonly HashAlgorithmName hash;
		readonly MemoryStream data = new MemoryStream ();
		RsaPublicKey key;

		Signature (HashAlgorithmName hash)
		{
			this.hash = hash;
		}

		public static Signature GetInstance (string algorithm)
		{
			if (algorithm != "SHA1withRSA")
				throw new NoSuchAlgorithmException ();
			return new Signature (HashAlgorithmName.SHA1);
		}

		/// <summary>A key that is not an RSA public key (null included) throws InvalidKeyException, as in Java.</summary>
		public void InitVerify (IPublicKey publicKey)
		{
			key = publicKey as RsaPublicKey;
			if (key == null)
				throw new InvalidKeyException ();
			data.SetLength (0);
		}

		public void Update (byte[] input)
		{
			data.Write (input, 0, input.Length);
		}

		public bool Verify (byte[] signature)
		{
			try {
				return key.Rsa.VerifyData (data.ToArray (), signature, hash, RSASignaturePadding.Pkcs1);
			} catch (CryptographicException) {
				throw new SignatureException ();
			} finally {
				data.SetLength (0);
			}
		}
	}
}

namespace Java.Security.Spec
{
	public class InvalidKeySpecException : Java.Lang.Throwable
	{
	}

	/// <summary>java.security.spec.X509EncodedKeySpec: the encoded bytes of a public key.</summary>
	public class X509EncodedKeySpec : Java.Lang.Object
	{
		public X509EncodedKeySpec (byte[] encodedKey)
		{
			Encoded = (byte[]) encodedKey.Clone ();
		}

		internal byte[] Encoded { get; private set; }
	}
}
