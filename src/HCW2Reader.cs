/*
 * Builds an index of the video frame chunks in an AVI (RIFF) file and reads raw frame bytes back
 * by position in that index. IndexFrames first takes width and height from the header through
 * GetDecodeHeader, which uses its own parser. It then walks the file's elements with a second
 * RiffParser, passing ProcessChunk and ProcessList as callbacks. ProcessList recurses into nested
 * lists with the same callbacks. ProcessChunk records the stream offset and length of each
 * non-empty "00dc" chunk. ReadFrame depends on the width, height and index that IndexFrames fills,
 * so IndexFrames must run first.
 */
namespace HCW2VideoDecoder
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using RiffParserDemo2;
    
    public class HCW2Reader
    {
        private int m_width;

        private int m_height;

        private ConversionStatus m_conversionStatus;

        /// <summary>
        /// Counts every "00dc" chunk met, including empty ones, so it can be larger than
        /// m_frameIndex.Count.
        /// </summary>
        private int m_frameCount;

        /// <summary>
        /// The key is the stream position when ProcessChunk sees a chunk, which is where SkipData
        /// starts skipping its body; the value is the chunk length. Keys stay in ascending offset
        /// order, so Keys[i] is the i-th indexed frame in file order, and Add throws if an offset
        /// repeats.
        /// </summary>
        private SortedList<long, int> m_frameIndex = new SortedList<long, int>();

        private string m_inputFileName = string.Empty;

        public HCW2Reader(string inputFileName, ConversionStatus conversionStatus)
        {
            m_inputFileName = inputFileName;
            m_conversionStatus = conversionStatus;
        }

        public void IndexFrames()
        {
            // Reset first so that calling IndexFrames again rebuilds the index instead of
            // appending to it.
            m_frameIndex.Clear();
            m_frameCount = 0;

            m_conversionStatus.AddLogEntry("[Info] --- Starting To Index Frames ---");

            RiffParser riffParser = new RiffParser();

            try
            {
                // The header is read with a separate parser that is opened and closed before the
                // main walk opens the file again.
                DecodeHeader decodeHeader = GetDecodeHeader(m_inputFileName);

                m_width = decodeHeader.Width;
                m_height = decodeHeader.Height;

                riffParser.OpenFile(m_inputFileName);

                string debugStr = string.Format("[Info] File {0} is a \"{1}\" with a specific type of \"{2}\"", riffParser.ShortName, RiffParser.FromFourCC(riffParser.FileRIFF), RiffParser.FromFourCC(riffParser.FileType));
                m_conversionStatus.AddLogEntry(debugStr);

                // Bytes left in the RIFF body; ReadElement lowers it through ref, and the loop
                // ends once it reaches zero.
                int dataSize = riffParser.DataSize;

                RiffParser.ProcessChunkElement processChunk = new RiffParser.ProcessChunkElement(this.ProcessChunk);
                RiffParser.ProcessListElement processList = new RiffParser.ProcessListElement(this.ProcessList);

                while (dataSize > 0)
                {
                    if (riffParser.ReadElement(ref dataSize, processChunk, processList) == false)
                    {
                        // A fallback for when ReadElement reports no element: it needs at least 12
                        // bytes left, which is three 4-byte ints for fourCC, length and list type.
                        if (riffParser.StreamPosition < riffParser.FileSize - 12)
                        {
                            int fourCC;
                            int length;
                            int listType;

                            riffParser.ReadTwoInts(out fourCC, out length);
                            riffParser.ReadOneInt(out listType);

                            string elementType = RiffParser.FromFourCC(fourCC);
                            // A further RIFF header is only logged; because dataSize is unchanged,
                            // the next pass reads that header's children as ordinary elements.
                            if (string.Compare(elementType, RiffParser.RIFF4CC) == 0 || string.Compare(elementType, RiffParser.RIFX4CC) == 0)
                            {
                                m_conversionStatus.AddLogEntry(string.Format("[Info] Found RIFF Element, Type: {0}, Length: {1}, Position: {2}", RiffParser.FromFourCC(listType), length, riffParser.StreamPosition));
                            }
                            else if (string.Compare(elementType, RiffParser.LIST4CC) == 0)
                            {
                                m_conversionStatus.AddLogEntry(string.Format("[Info] Found LIST Element, Type: {0}, Length: {1}, Position: {2}", RiffParser.FromFourCC(listType), length, riffParser.StreamPosition));
                                // The list type has already been read and is counted inside the
                                // list length, so 4 is subtracted before the body is walked.
                                processList(riffParser, listType, length - 4);
                            }
                            else
                            {
                                // Any other id stops the walk here and keeps the frames indexed so
                                // far.
                                m_conversionStatus.AddLogEntry("[Error?] Unknown element at the end of the stream");
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors, including the generic header exception, are logged and not rethrown, so
                // callers get whatever part of the index was built.
                m_conversionStatus.AddLogEntry(string.Format("[Error] {0}", exc.ToString()));
            }
            finally
            {
                riffParser.CloseFile();
            }

            // Reports m_frameIndex.Count, which leaves out empty chunks and is logged even after
            // an error.
            m_conversionStatus.AddLogEntry(string.Format("[Info] --- {0} HCW2 Frames Have Been Indexed Successfully ---", m_frameIndex.Count));
        }

        /// <summary>
        /// Opens the file, reads the main header and closes the file in finally, even on success.
        /// IndexFrames uses only Width and Height from the result. Any failure is replaced by a
        /// generic "Error Reading Header" exception, which drops the inner exception.
        /// </summary>
        public static DecodeHeader GetDecodeHeader(string fileName)
        {
            RiffParser reader = new RiffParser();

            try
            {
                // Open the video file
                reader.OpenFile(fileName);

                // Create a class to handle the header information
                DecodeHeader decodeHeader = new DecodeHeader(reader);

                // Read the main header containing information about the video
                decodeHeader.ProcessMainAVI();

                return decodeHeader;
            }
            catch
            {
                throw new Exception("Error Reading Header");
            }
            finally
            {
                reader.CloseFile();
            }
        }

        /// <summary>
        /// Callback for LIST elements: it walks elements until length is used up or ReadElement
        /// returns false. Exceptions are logged and swallowed, so the outer walk carries on from
        /// wherever the stream was left.
        /// </summary>
        public void ProcessList(RiffParser rp, int FourCC, int length)
        {
            string debugStr = string.Format("[Info] Found LIST Element, Type: {0}, Length: {1}, Position: {2}", RiffParser.FromFourCC(FourCC), length, rp.StreamPosition);

            m_conversionStatus.AddLogEntry(debugStr);

            RiffParser.ProcessChunkElement processChunk = new RiffParser.ProcessChunkElement(this.ProcessChunk);
            RiffParser.ProcessListElement processList = new RiffParser.ProcessListElement(this.ProcessList);

            try
            {
                while (length > 0)
                {
                    if (rp.ReadElement(ref length, processChunk, processList) == false)
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                m_conversionStatus.AddLogEntry(string.Format("[Error] {0}", exc.ToString()));
            }
        }

        public void ProcessChunk(RiffParser rp, int FourCC, int length, int paddedLength)
        {
            string elementType = RiffParser.FromFourCC(FourCC);

            string debugStr = string.Format("[Info] Found Chunk Element, Type: {0}, Length: {1}, Position: {2}", elementType, length, rp.StreamPosition);

            // "00dc" is the AVI chunk id for stream 0 video data; every other chunk is skipped.
            if (elementType == "00dc")
            {
                debugStr += string.Format(", Frame: {0}", m_frameCount);

                // Empty chunks advance m_frameCount but get no index entry, so Viewer's frame
                // numbers follow only the non-empty chunks.
                if (length > 0)
                {
                    // Collect information about the frames
                    m_frameIndex.Add(rp.StreamPosition, length);

                    m_conversionStatus.TotalFramesDetected += 1;
                }

                // Skip the data, we just want to find the offsets and lengths, no need to read it right now
                rp.SkipData(length);

                // Increase the frame count for every chunk data we find, represents 1 frame
                m_frameCount++;
            }
            else
            {   // Skip the data, we are not interested in the data in this element
                rp.SkipData(length);
            }

            m_conversionStatus.AddLogEntry(debugStr);
        }

        public byte[] ReadFrame(int frameIndex)
        {   // Allocate 12 bits for every pixel, enough for 4:2:0 video format
            // For 720x576 this gives 720*576*1.5 = 622080 bytes.
            int frameSize = Convert.ToInt32((m_width * m_height) * 1.5);

            // Lookup the frame offset in the index
            long frameOffset = m_frameIndex.Keys[frameIndex];

            // Open up the file and allocate enough memory to read the entire frame at once
            FileInfo info = new FileInfo(m_inputFileName);
            
            // A new read-only stream is opened for each frame and closed before returning.
            FileStream stream = info.Open(FileMode.Open, FileAccess.Read);

            byte[] buffer = new byte[frameSize];

            stream.Seek(frameOffset, SeekOrigin.Begin);

            // The stored chunk length is not used; frameSize bytes are read from the offset, and
            // if fewer are available the rest of the buffer stays zero.
            stream.Read(buffer, 0, frameSize);

            // Close the stream because we are done reading the frame
            stream.Close();

            return buffer;
        }

        public int Width
        {
            get { return m_width; }
        }

        public int Height
        {
            get { return m_height; }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public SortedList<long, int> FrameIndex
        {
            get { return m_frameIndex; }
        }

        public int FrameCount
        {
            // Includes empty "00dc" chunks; use FrameIndex.Count for the number of readable
            // frames.
            get { return m_frameCount; }
        }
    }
}
