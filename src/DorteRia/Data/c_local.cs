/*
 * Stores per-user game data as encrypted files under Application.persistentDataPath: user info,
 * game info and map XML, a binary score table, and a binary queue of game packets. Each file name
 * is a fixed header plus the MD5 hex of LocalUserKey. Setting LocalUserKey also derives the
 * 32-character key that every read and write passes to DataEncryption, so it must be set before
 * any load or save. The score table lives in listScoreInfo between LoadScoreInfo and
 * SaveScoreInfo. Packets are appended through an in-memory stream that is mirrored to disk after
 * each append, read back as JSON by GetLocalPacketJsonString, and cleared by
 * RemoveLocalPacketFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using UnityEngine;
using DorteRia.Util;
using DorteRia.Networks;
using DorteRia.Data.Model;

namespace DorteRia.Data
{
    /// <summary>
    /// One level's entry in the score table; LoadScoreInfo reads the star count back as a single
    /// byte.
    /// </summary>
    public struct localScoreInfo
    {
        public int score;
        public int starPoint;

        public localScoreInfo(int score, int starPoint)
        {
            this.score = score;
            this.starPoint = starPoint;
        }
    }

    public class c_local
    {
        /// <summary>
        /// Index i holds level i + 1; filled by LoadScoreInfo or CreateScoreInfo and written out by
        /// SaveScoreInfo.
        /// </summary>
        public List<localScoreInfo> listScoreInfo = new List<localScoreInfo>();
        /// <summary>
        /// Each header is put in front of the MD5 hex of LocalUserKey to form one file name, which
        /// keeps the five file kinds and each user's files apart.
        /// </summary>
        private readonly string localGameInfoFileNameHeader = "1008";
        private readonly string localUserInfoFileNameHeader = "1010";
        private readonly string localMapFileNameHeader = "1012";
        private readonly string localScoreInfoFileNameHeader = "1014";
        private readonly string localPacketFileNameHeader = "1016";

        /// <summary>
        /// Packet queue state: after the first append the stream holds the whole decrypted packet
        /// file, the writer writes into it, and localPacketCount mirrors the UInt32 at its start;
        /// InitLocalPacketStream resets all three.
        /// </summary>
        private System.IO.MemoryStream localPacketMemoryStream;
        private System.IO.BinaryWriter localPacketBinaryWriter;
        private UInt32 localPacketCount;
        /// <summary>
        /// Set by ReservationLocalPacketData and written only when SaveLocalPacketData runs.
        /// </summary>
        private localPacket reservationLocalPacket;
        private static System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

        /// <summary>
        /// Static, so the user key and the derived encryption key are shared by every c_local
        /// instance.
        /// </summary>
        private static string strEncryptionKey = string.Empty;
        private static string strLocalUserKey = string.Empty;
        public static string LocalUserKey
        {
            get
            {
                return strLocalUserKey;
            }
            set
            {
                strLocalUserKey = value;

                // A null or empty value leaves the previous encryption key in place. Otherwise the
                // key is repeated to 32 characters, so "f42" becomes ten full copies followed by
                // "f4".
                if (!string.IsNullOrEmpty(strLocalUserKey))
                {
                    char[] szTemp = new char[32];

                    for (int i = 0; i < 32; i++)
                        szTemp[i] = strLocalUserKey[i % strLocalUserKey.Length];

                    strEncryptionKey = new string(szTemp);
                }
            }
        }

        /// <summary>
        /// True only when both the game info file and the map file exist for the current user key.
        /// </summary>
        public bool IsExistGameInfoAndMapFile()
        {
            return IsExistGameInfoXML() && IsExistMapXML();
        }

        /// <summary>
        /// Each entry of c_xml.userInfo becomes one attribute of a single WATERSPLASH element, so
        /// the file holds flat key-value pairs; any earlier file for this user is overwritten.
        /// </summary>
        public void SaveUserInfo()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootNode = xmlDoc.CreateElement("WATERSPLASH");

            foreach (string key in c_xml.userInfo.Keys)
            {
                rootNode.SetAttribute(key, c_xml.userInfo[key]);
            }

            xmlDoc.AppendChild(rootNode);

            string strFilePath = Path.Combine(Application.persistentDataPath, localUserInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));

            File.WriteAllText(strFilePath, DataEncryption.EncryptString(xmlDoc.OuterXml, strEncryptionKey));
        }

        /// <summary>
        /// RemoveAll strips the children and attributes of the first GAMEINFO, FRIENDSINFO,
        /// MESSAGEINFO and INVITEINFO elements in the caller's own document. Those sections are
        /// therefore not saved, and the passed document is changed. Missing sections are skipped.
        /// </summary>
        public void SaveLocalGameInfo(XmlDocument xmlDoc)
        {
            XmlNodeList rootNodeList = xmlDoc.GetElementsByTagName("WATERSPLASH");
            XmlNodeList gameInfoNodeList = xmlDoc.GetElementsByTagName("GAMEINFO");
            XmlNodeList friendsInfoNodeList = xmlDoc.GetElementsByTagName("FRIENDSINFO");
            XmlNodeList messageInfoNodeList = xmlDoc.GetElementsByTagName("MESSAGEINFO");
            XmlNodeList inviteInfoNodeList = xmlDoc.GetElementsByTagName("INVITEINFO");

            if (null != gameInfoNodeList && gameInfoNodeList.Count > 0)
                gameInfoNodeList[0].RemoveAll();

            if (null != friendsInfoNodeList && friendsInfoNodeList.Count > 0)
                friendsInfoNodeList[0].RemoveAll();

            if (null != messageInfoNodeList && messageInfoNodeList.Count > 0)
                messageInfoNodeList[0].RemoveAll();

            if (null != inviteInfoNodeList && inviteInfoNodeList.Count > 0)
                inviteInfoNodeList[0].RemoveAll();

            string strFilePath = Path.Combine(Application.persistentDataPath, localGameInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));

            File.WriteAllText(strFilePath, DataEncryption.EncryptString(xmlDoc.OuterXml, strEncryptionKey));
        }

        /// <summary>
        /// Resets the in-memory table to maxLevel zero entries without writing the file.
        /// </summary>
        public void CreateScoreInfo(int maxLevel)
        {
            listScoreInfo.Clear();

            for (int i = 0; i < maxLevel; ++i)
            {
                listScoreInfo.Add(new localScoreInfo(0, 0));
            }
        }

        /// <summary>
        /// Returns with the list untouched when no encryption key is set; otherwise the list is
        /// rebuilt from the file.
        /// </summary>
        public void LoadScoreInfo()
        {
            if (string.IsNullOrEmpty(strEncryptionKey))
                return;

            bool isExistFile = false;            
            listScoreInfo.Clear();

            string strFilePath = Path.Combine(Application.persistentDataPath, localScoreInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));

            if (File.Exists(strFilePath))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    byte[] decryptBytes = DataEncryption.DecryptBytes(File.ReadAllBytes(strFilePath), strEncryptionKey);
                    // isExistFile marks the cases where default data must be written: a file that
                    // decrypts to nothing, or no file at all.
                    if (decryptBytes == null || decryptBytes.Length == 0)
                    {
                        isExistFile = true;
                    }
                    else
                    {
                        stream.Write(decryptBytes, 0, decryptBytes.Length);
                        stream.Flush();
                        stream.Position = 0;

                        using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                        {
                            int score = 0;
                            int starPoint = 0;
                            // File layout is a UInt32 entry count, then for each level an Int32
                            // score and one star byte; a count larger than the data makes the
                            // reads throw EndOfStreamException.
                            UInt32 count = reader.ReadUInt32();

                            for (int i = 0; i < (long)count; ++i)
                            {
                                score = reader.ReadInt32();
                                starPoint = Convert.ToInt32(reader.ReadByte());

                                listScoreInfo.Add(new localScoreInfo(score, starPoint));
                            }
                        }
                    }
                }
            }
            else
            {
                isExistFile = true;
            }

            // Defaults are GAME_DEFINE.MaxLevel entries of zeros, written at once so the next load
            // finds a file.
            if (isExistFile)
            {
                for (int i = 0; i < GAME_DEFINE.MaxLevel; ++i)
                {
                    listScoreInfo.Add(new localScoreInfo(0, 0));
                }

                SaveScoreInfo();
            }
        }

        /// <summary>
        /// Writes the count and then each entry in list order, encrypted with the current key, to
        /// the file named by LocalUserKey.
        /// </summary>
        public void SaveScoreInfo()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write((UInt32)listScoreInfo.Count);

                    for (int i = 0; i < listScoreInfo.Count; ++i)
                    {
                        writer.Write(listScoreInfo[i].score);
                        // Cast to char, BinaryWriter writes the star count as a UTF-8 character,
                        // one byte for values up to 127, which LoadScoreInfo reads back with
                        // ReadByte.
                        writer.Write((char)listScoreInfo[i].starPoint);
                    }
                }

                stream.Flush();

                File.WriteAllBytes(Path.Combine(Application.persistentDataPath, localScoreInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey)), DataEncryption.EncryptBytes(stream.GetBuffer(), strEncryptionKey));
            }
        }

        public void UpdateScoreInfo(int level, int score, int starPoint)
        {
            UpdateScoreInfo(level.ToString(), score.ToString(), starPoint.ToString());
        }

        /// <summary>
        /// level is 1-based, so level 3 replaces entry index 2. A level above the list size is
        /// ignored, 0 or less throws ArgumentOutOfRangeException, and non-numeric text throws in
        /// int.Parse.
        /// </summary>
        public void UpdateScoreInfo(string strLevel, string strScore, string strStarPoint)
        {
            int level = int.Parse(strLevel);
            int score = int.Parse(strScore);
            int starPoint = int.Parse(strStarPoint);

            if (level > listScoreInfo.Count)
                return;

            // The star count passes through ushort, so -1 is stored as 65535.
            listScoreInfo[level - 1] = new localScoreInfo(score, (ushort)starPoint);
        }

        /// <summary>
        /// Overwrites this user's whole map file with the encrypted XML.
        /// </summary>
        public void SaveMapData(XmlDocument xmlDoc)
        {
            string strFilePath = Path.Combine(Application.persistentDataPath, localMapFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));

            File.WriteAllText(strFilePath, DataEncryption.EncryptString(xmlDoc.OuterXml, strEncryptionKey));
        }

        /// <summary>
        /// Returns null when the file is missing, no encryption key is set, or decryption yields
        /// nothing; malformed XML after decryption makes LoadXml throw.
        /// </summary>
        public XmlDocument GetUserInfoXML()
        {
            if (false == IsExistUserInfoXML())
                return null;

            if (string.IsNullOrEmpty(strEncryptionKey))
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                string strFilePath = Path.Combine(Application.persistentDataPath, localUserInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));
                string decryptString = DataEncryption.DecryptString(File.ReadAllText(strFilePath), strEncryptionKey);
                if (string.IsNullOrEmpty(decryptString))
                    return null;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(decryptString);
                return xmlDoc;
            }
        }

        bool IsExistUserInfoXML()
        {
            return File.Exists(Path.Combine(Application.persistentDataPath, localUserInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey)));
        }

        /// <summary>
        /// Same steps as GetUserInfoXML, applied to the game info file.
        /// </summary>
        public XmlDocument GetGameInfoXML()
        {
            if (false == IsExistGameInfoXML())
                return null;

            if (string.IsNullOrEmpty(strEncryptionKey))
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                string strFilePath = Path.Combine(Application.persistentDataPath, localGameInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));
                string decryptString = DataEncryption.DecryptString(File.ReadAllText(strFilePath), strEncryptionKey);
                if (string.IsNullOrEmpty(decryptString))
                    return null;
                
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(decryptString);
                return xmlDoc;
            }
        }

        bool IsExistGameInfoXML()
        {
            return File.Exists(Path.Combine(Application.persistentDataPath, localGameInfoFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey)));
        }

        /// <summary>
        /// Returns the decrypted map XML as text without parsing it; it returns null in the same
        /// cases as GetUserInfoXML.
        /// </summary>
        public string GetMapXMLString()
        {
            if (false == IsExistMapXML())
                return null;

            if (string.IsNullOrEmpty(strEncryptionKey))
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                string strFilePath = Path.Combine(Application.persistentDataPath, localMapFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));
                string decryptString = DataEncryption.DecryptString(File.ReadAllText(strFilePath), strEncryptionKey);

                if (string.IsNullOrEmpty(decryptString))
                    return null;

                return decryptString;
            }
        }

        bool IsExistMapXML()
        {
            return File.Exists(Path.Combine(Application.persistentDataPath, localMapFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey)));
        }

        /// <summary>
        /// Only the latest reservation is kept; a second call before SaveLocalPacketData replaces
        /// the first.
        /// </summary>
        public void ReservationLocalPacketData(localPacket o)
        {
            reservationLocalPacket = o;
        }

        /// <summary>
        /// Appends the reserved packet, if any, and then clears the reservation, so a repeated call
        /// writes nothing.
        /// </summary>
        public void SaveLocalPacketData()
        {
            if (reservationLocalPacket != null)
            {
                AddLocalPacketData(reservationLocalPacket);
            }

            reservationLocalPacket = null;
        }

        /// <summary>
        /// On the first call after InitLocalPacketStream, loads and decrypts any existing queue
        /// file into memory, which leaves the position at its end, and takes the count from its
        /// first four bytes. A file that decrypts to nothing is deleted and the count starts at 0.
        /// </summary>
        private void AddLocalPacketData(localPacket o)
        {
            string strFilePath = Path.Combine(Application.persistentDataPath, localPacketFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));

            if (localPacketMemoryStream == null)
            {
                this.localPacketCount = 0;
                this.localPacketMemoryStream = new System.IO.MemoryStream();
                if (System.IO.File.Exists(strFilePath))
                {
                    byte[] decryptBytes = DataEncryption.DecryptBytes(System.IO.File.ReadAllBytes(strFilePath), strEncryptionKey);
                    if (decryptBytes == null || decryptBytes.Length == 0)
                    {
                        System.IO.File.Delete(strFilePath);
                        this.localPacketCount = 0;
                    }
                    else
                    {
                        this.localPacketMemoryStream.Write(decryptBytes, 0, decryptBytes.Length);
                        this.localPacketMemoryStream.Flush();
                        this.localPacketCount = BitConverter.ToUInt32(decryptBytes, 0);
                    }
                }
            }

            if (this.localPacketMemoryStream != null)
            {
                int writeLen = 0;

                if (this.localPacketBinaryWriter == null)
                {
                    this.localPacketBinaryWriter = new System.IO.BinaryWriter(this.localPacketMemoryStream);
                }

                // When the stream is new, this writes the placeholder count at offset 0 that is
                // overwritten below.
                if (this.localPacketCount == 0 || this.localPacketMemoryStream.Position == 0)
                {
                    this.localPacketBinaryWriter.Write(this.localPacketCount);
                }

                // Each record starts with a UInt16 tag, 45, 1 or 13, that GetLocalPacketJsonString
                // uses to choose the layout; field order and sizes here must match the reads
                // there.
                if (o is localPacketGamePlay)
                {
                    localPacketGamePlay packet = o as localPacketGamePlay;
                    this.localPacketBinaryWriter.Write((UInt16)45);
                    this.localPacketBinaryWriter.Write(packet.ver);
                    this.localPacketBinaryWriter.Write(packet.gid);
                }
                else if (o is localPacketGameEnd)
                {
                    localPacketGameEnd packet = o as localPacketGameEnd;
                    this.localPacketBinaryWriter.Write((UInt16)1);
                    this.localPacketBinaryWriter.Write(packet.ver);
                    this.localPacketBinaryWriter.Write(packet.gid);
                    // Only the text "success" is stored as 0; any other result is stored as 1 and
                    // reads back as "fail".
                    int result = (packet.result == "success" ? 0 : 1);
                    this.localPacketBinaryWriter.Write((byte)result);
                    this.localPacketBinaryWriter.Write(packet.score);
                    this.localPacketBinaryWriter.Write(packet.remainmoves);
                    this.localPacketBinaryWriter.Write(packet.result_reason);
                    this.localPacketBinaryWriter.Write(packet.star_point);
                }
                else if (o is localPacketOpenGate)
                {
                    localPacketOpenGate packet = o as localPacketOpenGate;
                    this.localPacketBinaryWriter.Write((UInt16)13);
                    this.localPacketBinaryWriter.Write(packet.ver);
                    this.localPacketBinaryWriter.Write(packet.tid);
                }

                // Jumps back to offset 0 to overwrite the count with the new total, then returns
                // to the end so the next append follows the last record; for a new file the header
                // goes from 0 to 1.
                this.localPacketBinaryWriter.BaseStream.Position = 0;
                this.localPacketCount++;
                this.localPacketBinaryWriter.Write(this.localPacketCount);
                this.localPacketBinaryWriter.Seek(0, System.IO.SeekOrigin.End);
                // The whole stream is encrypted and rewritten on every append, so the file always
                // holds the full queue; only the used length is copied out of the stream's buffer.
                writeLen = (int)localPacketMemoryStream.Length;
                if (writeLen > 0)
                {
                    byte[] arr = new byte[writeLen];
                    Buffer.BlockCopy(localPacketMemoryStream.GetBuffer(), 0, arr, 0, writeLen);
                    File.WriteAllBytes(strFilePath, DataEncryption.EncryptBytes(arr, strEncryptionKey));
                }
            }
        }

        /// <summary>
        /// False without a user key, because no file name can be formed.
        /// </summary>
        public bool IsExistLocalPacketFile()
        {
            if (string.IsNullOrEmpty(LocalUserKey))
                return false;

            string strFilePath = Path.Combine(Application.persistentDataPath, localPacketFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));
            if (File.Exists(strFilePath))
                return true;

            return false;
        }

        /// <summary>
        /// Decodes the queue file into packet objects, setting pt to "gs", "ge" or "ot" by tag, and
        /// serializes the list to a JSON array with JsonFx. Returns null when there is no key or no
        /// file, and throws away the whole result at the first unknown tag.
        /// </summary>
        public string GetLocalPacketJsonString()
        {
            if (string.IsNullOrEmpty(strEncryptionKey))
                return null;

            string strFilePath = Path.Combine(Application.persistentDataPath, localPacketFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));
            ArrayList al = new ArrayList();
            if (File.Exists(strFilePath))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    byte[] decryptBytes = DataEncryption.DecryptBytes(File.ReadAllBytes(strFilePath), strEncryptionKey);
                    stream.Write(decryptBytes, 0, decryptBytes.Length);
                    stream.Flush();
                    stream.Position = 0;

                    using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream))
                    {
                        reader.BaseStream.Position = 0;

                        UInt32 count = reader.ReadUInt32();
                        Debug.Log("packetCount = " + count);
                        // ver, gid, tid, remainmoves, result_reason and star_point are read as
                        // UInt16 and score as UInt32, so the packet fields the writer uses must
                        // have those sizes.
                        for (int i = 0; i < (long)count; ++i)
                        {
                            int packetType = reader.ReadUInt16();

                            if (packetType == 45)
                            {
                                localPacketGamePlay gsPacket = new localPacketGamePlay();
                                gsPacket.pt = "gs";
                                gsPacket.ver = reader.ReadUInt16();
                                gsPacket.gid = reader.ReadUInt16();
                                al.Add(gsPacket);
                            }
                            else if (packetType == 1)
                            {
                                localPacketGameEnd geInfo = new localPacketGameEnd();
                                geInfo.pt = "ge";
                                geInfo.ver = reader.ReadUInt16();
                                geInfo.gid = reader.ReadUInt16();

                                geInfo.result = ((Convert.ToInt32(reader.ReadByte())) == 0 ? "success" : "fail");
                                geInfo.score = reader.ReadUInt32();
                                geInfo.remainmoves = reader.ReadUInt16();
                                geInfo.result_reason = reader.ReadUInt16();
                                geInfo.star_point = reader.ReadUInt16();
                                al.Add(geInfo);
                            }
                            else if (packetType == 13)
                            {
                                localPacketOpenGate otInfo = new localPacketOpenGate();
                                otInfo.pt = "ot";
                                otInfo.ver = reader.ReadUInt16();
                                otInfo.tid = reader.ReadUInt16();
                                al.Add(otInfo);
                            }
                            else
                            {
                                Debug.LogWarning("PacketType is invalid : " + packetType);
                                return null;
                            }
                        }

                        return JsonFx.Json.JsonWriter.Serialize(al);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Closing and dropping the stream makes the next AddLocalPacketData reload the count and
        /// records from the file.
        /// </summary>
        public void InitLocalPacketStream()
        {
            if (this.localPacketBinaryWriter != null)
            {
                this.localPacketBinaryWriter.Close();
                this.localPacketBinaryWriter = null;
            }
            if (this.localPacketMemoryStream != null)
            {
                this.localPacketMemoryStream.Close();
                this.localPacketMemoryStream.Dispose();
                this.localPacketMemoryStream = null;
            }
            this.localPacketCount = 0;
        }
        /// <summary>
        /// Deletes the file before resetting the stream, so the next append starts a new queue with
        /// a count of 1.
        /// </summary>
        public void RemoveLocalPacketFile()
        {
            string strFilePath = Path.Combine(Application.persistentDataPath, localPacketFileNameHeader + MD5Data.GetMD5Hash<string>(LocalUserKey));
            if (File.Exists(strFilePath))
                File.Delete(strFilePath);

            InitLocalPacketStream();
        }
    }
}
