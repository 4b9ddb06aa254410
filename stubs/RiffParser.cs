// Stand-in for the outside RIFF parsing library that HCW2Reader was written against, which no
// package registry serves. Written from HCW2Reader's calls alone: it walks RIFF files for real,
// with only the members that the program calls.
namespace RiffParserDemo2
{
    using System;
    using System.IO;
    using System.Text;

    public class RiffParser
    {
        public const string RIFF4CC = "RIFF";

        public const string RIFX4CC = "RIFX";

        public const string LIST4CC = "LIST";

        public delegate void ProcessChunkElement(RiffParser rp, int FourCC, int length, int paddedLength);

        public delegate void ProcessListElement(RiffParser rp, int FourCC, int length);

        private FileStream m_stream;

        private BinaryReader m_reader;

        private string m_shortName;

        private int m_fileRIFF;

        private int m_fileType;

        private int m_dataSize;

        /// <summary>
        /// Opens the file read-only and reads its 12-byte header: FourCC, size and form type.
        /// </summary>
        public void OpenFile(string fileName)
        {
            m_stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            m_reader = new BinaryReader(m_stream);
            m_shortName = Path.GetFileName(fileName);

            int riffSize;
            ReadTwoInts(out m_fileRIFF, out riffSize);

            string riff = FromFourCC(m_fileRIFF);
            if (riff != RIFF4CC && riff != RIFX4CC)
            {
                CloseFile();
                throw new InvalidDataException(string.Format("{0} is not a RIFF file", m_shortName));
            }

            ReadOneInt(out m_fileType);

            // The size counts the form type, which has been read already.
            m_dataSize = riffSize - 4;
        }

        /// <summary>
        /// Closes the file, if one was opened.
        /// </summary>
        public void CloseFile()
        {
            if (m_reader != null)
            {
                m_reader.Close();
            }
        }

        /// <summary>
        /// Reads one element and hands it to the matching delegate, with the stream at its data.
        /// Afterwards the stream stands at the element's padded end, whatever the delegate read.
        /// </summary>
        public bool ReadElement(ref int bytesleft, ProcessChunkElement chunk, ProcessListElement list)
        {
            if (bytesleft < 8 || StreamPosition + 8 > FileSize)
            {
                return false;
            }

            long start = StreamPosition;

            int fourCC;
            int length;
            ReadTwoInts(out fourCC, out length);

            // Chunk data is padded to an even length.
            int paddedLength = length + (length & 1);

            if (FromFourCC(fourCC) == LIST4CC)
            {
                int listType;
                ReadOneInt(out listType);

                list(this, listType, length - 4);
            }
            else
            {
                chunk(this, fourCC, length, paddedLength);
            }

            m_stream.Seek(start + 8 + paddedLength, SeekOrigin.Begin);
            bytesleft -= 8 + paddedLength;

            return true;
        }

        public void ReadTwoInts(out int first, out int second)
        {
            first = m_reader.ReadInt32();
            second = m_reader.ReadInt32();
        }

        public void ReadOneInt(out int value)
        {
            value = m_reader.ReadInt32();
        }

        public void SkipData(int skipBytes)
        {
            m_stream.Seek(skipBytes, SeekOrigin.Current);
        }

        /// <summary>
        /// The four ASCII characters of a FourCC, low byte first.
        /// </summary>
        public static string FromFourCC(int fourCC)
        {
            return Encoding.ASCII.GetString(BitConverter.GetBytes(fourCC));
        }

        public string ShortName
        {
            get { return m_shortName; }
        }

        public int FileRIFF
        {
            get { return m_fileRIFF; }
        }

        public int FileType
        {
            get { return m_fileType; }
        }

        public int DataSize
        {
            get { return m_dataSize; }
        }

        public long FileSize
        {
            get { return m_stream.Length; }
        }

        public long StreamPosition
        {
            get { return m_stream.Position; }
        }
    }
}
