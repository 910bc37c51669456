/*
 * File helpers: deleting a directory tree after clearing read-only flags, reading the linker
 * timestamp from a portable executable header, and writing byte chunks into one new file.
 */
using System;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Extensions
{
	public static class FileExtensions
	{
		public static void DeleteEx(this DirectoryInfo directory)
		{
			if (!directory.Exists) return;
			foreach (var file in directory.GetFiles("*.*", SearchOption.AllDirectories).Select(f => f.FullName))
			{
				var attrs = File.GetAttributes(file);
				if ((attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// XOR clears only the read-only bit and keeps the other attributes, so the
					// recursive Delete below is not stopped by read-only files.
					File.SetAttributes(file, attrs ^ FileAttributes.ReadOnly);
				}
			}
			directory.Delete(true);
		}

		public static DateTime RetrieveLinkerTimestamp(string filePath)
		{
			const int c_coffHeaderOffset = 0x3c;
			const int c_linkerTimestampOffset = 0x08;

			var tz = TimeZone.CurrentTimeZone;
			
			var buffer = new byte[2048];

			using (var stream = File.OpenRead(filePath))
				if (stream.Read(buffer, 0, 2048) < 2048)
					throw new Exception("Insufficient bytes read to determine Timestamp");

			// The int at 0x3c gives the header position, and the linker time sits 8 bytes past it
			// as seconds since 1970, then shifted to local time.
			var offset = BitConverter.ToInt32(buffer, c_coffHeaderOffset);
			var secondsSince1970 = BitConverter.ToInt32(buffer, offset + c_linkerTimestampOffset);
			var dt = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(secondsSince1970);
			return dt.Add(tz.GetUtcOffset(dt));
		}

		public static void WriteToNewFile(this byte[][] data, string filePath)
		{
			using (var stream = File.Create(filePath))
			{
				foreach (var chunk in data)
				{
					stream.Write(chunk, 0, chunk.Length);
				}
			}
		}
	}
}
