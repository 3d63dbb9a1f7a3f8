/*
 * Gathers usage, content type and flags through chained setters that each return the same builder,
 * then Build turns them into one AudioAttributes; a setter never called leaves zero, which Build
 * casts back to that enum.
 */
using System;
using BravoMex.AndroidGoodies;
using JetBrains.Annotations;

internal class AudioAttributesBuilder
{
	private int _usage;

	private int _contentType;

	private int _flags;

	[PublicAPI]
	public AudioAttributesBuilder SetUsage(AudioAttributes.Usage usage)
	{
		_usage = (int)usage;
		return this;
	}

	[PublicAPI]
	public AudioAttributesBuilder SetContentType(AudioAttributes.ContentType contentType)
	{
		_contentType = (int)contentType;
		return this;
	}

	[PublicAPI]
	public AudioAttributesBuilder SetFlags(AudioAttributes.Flags flags)
	{
		_flags = (int)flags;
		return this;
	}

	[PublicAPI]
	public AudioAttributes Build()
	{
		return new AudioAttributes((AudioAttributes.Usage)_usage, (AudioAttributes.ContentType)_contentType, (AudioAttributes.Flags)_flags);
	}
}
