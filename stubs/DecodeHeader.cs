// Stand-in for the AVI header reader of the outside RIFF parsing library, which no package
// registry serves. Written from its callers alone: it reads the main AVI header (avih) for real.
namespace RiffParserDemo2
{
    using System.IO;

    public class DecodeHeader
    {
        private RiffParser m_parser;

        private bool m_foundMainHeader;

        private int m_microSecPerFrame;

        private int m_width;

        private int m_height;

        public DecodeHeader(RiffParser parser)
        {
            m_parser = parser;
        }

        /// <summary>
        /// Walks the file's top-level elements to the avih chunk of the hdrl list.
        /// </summary>
        public void ProcessMainAVI()
        {
            int dataSize = m_parser.DataSize;

            while (m_foundMainHeader == false && m_parser.ReadElement(ref dataSize, ProcessChunk, ProcessList))
            {
            }

            if (m_foundMainHeader == false)
            {
                throw new InvalidDataException("No main AVI header");
            }
        }

        private void ProcessList(RiffParser rp, int FourCC, int length)
        {
            if (RiffParser.FromFourCC(FourCC) == "hdrl")
            {
                while (m_foundMainHeader == false && rp.ReadElement(ref length, ProcessChunk, ProcessList))
                {
                }
            }
        }

        private void ProcessChunk(RiffParser rp, int FourCC, int length, int paddedLength)
        {
            if (RiffParser.FromFourCC(FourCC) == "avih")
            {
                // MicroSecPerFrame stands at offset 0; Width and Height at offsets 32 and 36.
                rp.ReadOneInt(out m_microSecPerFrame);
                rp.SkipData(28);
                rp.ReadTwoInts(out m_width, out m_height);

                m_foundMainHeader = true;
            }
        }

        public int MicroSecPerFrame
        {
            get { return m_microSecPerFrame; }
        }

        public int Width
        {
            get { return m_width; }
        }

        public int Height
        {
            get { return m_height; }
        }
    }
}
