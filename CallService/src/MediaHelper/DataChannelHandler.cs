using CallService.DAL;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CallService.MediaHelper
{
    public class DataChannelHandler
    {
        private static ushort ReadUInt16BigEndian(byte[] data, ref int offset)
        {
            ushort result = (ushort)((data[offset] << 8) | data[offset + 1]);
            offset += 2;
            return result;
        }

        private static uint ReadUInt32BigEndian(byte[] data, ref int offset)
        {
            uint result = (uint)((data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3]);
            offset += 4;
            return result;
        }
        private static int ReadInt32BigEndian(byte[] data, ref int offset)
        {
            return (int)ReadUInt32BigEndian(data, ref offset); // 保持与原始逻辑一致
        }
        private static readonly MouseDataReassembler _reassembler = new MouseDataReassembler();
        private static int _currentPeerId = -1;
        private static int pX = 0;
        private static int pY = 0;
        private static int screen_width = 0;
        private static int screen_height = 0;
        private static int hotspot_x = 0;
        private static int hotspot_y = 0;
        /// <summary>
        /// 1:Self-driven 2:Trigger-driven
        /// </summary>
        private static int mode = 1;
        public static void HandleDataChannel(int peerId, IntPtr msgPtr, int msgSize, bool isBinary)
        {
            if (isBinary)
            {
                if (peerId != _currentPeerId)
                {
                    _currentPeerId = peerId;
                    _reassembler.DataCallback = ProcessMouseData;
                }
                byte[] receivedData = new byte[msgSize];
                Marshal.Copy(msgPtr, receivedData, 0, msgSize);
                _reassembler.HandleDataPacket(receivedData);
            }
            else
            {
                var sharingPeer = ConferenceData.Instance.PeerConnectionInfoList.Find(p => p.PeerConnectionId == peerId);
                if (sharingPeer != null)
                {
                    if (mode == 1)
                    {
                        if (sharingPeer.IsFirstReceive)
                        {
                            string jsonStr = Marshal.PtrToStringAnsi(msgPtr);
                            // 解析JSON并获取"ts"字段
                            var tsValue = (JValue)JObject.Parse(jsonStr)?["ts"];
                            if (tsValue == null) return;
                            uint ts = tsValue.ToObject<uint>();
                            sharingPeer.DataChannelDic.AddOrUpdate("NotifyTS", ts, (key, oldValue) => oldValue = ts);
                            sharingPeer.IsFirstReceive = false;
                        }
                    }
                }
            }
        }
        private static void ProcessMouseData(byte[] data, int length)
        {
            if (data == null || length > data.Length || length < Marshal.SizeOf<CursorDataInfo>()) return;

            CursorDataInfo info = new CursorDataInfo();
            int offset = 0;

            // 解析元数据
            info.data_type = data[offset++];
            info.contain_image_data = data[offset++];
            info.data_size = ReadUInt16BigEndian(data, ref offset);
            info.position_x = ReadInt32BigEndian(data, ref offset);
            info.position_y = ReadInt32BigEndian(data, ref offset);
            info.encode_w = ReadInt32BigEndian(data, ref offset);
            info.encode_h = ReadInt32BigEndian(data, ref offset);
            info.show_cursor = data[offset++];
            info.res_8 = data[offset++];
            info.res_16 = ReadUInt16BigEndian(data, ref offset);

            CursorImageInfo? imageInfo = null;
            byte[] pngData = null;

            if (info.contain_image_data == 1)
            {
                if (length - offset < Marshal.SizeOf<CursorImageInfo>()) return;

                imageInfo = new CursorImageInfo
                {
                    hotspot_x = ReadInt32BigEndian(data, ref offset),
                    hotspot_y = ReadInt32BigEndian(data, ref offset),
                    width = ReadInt32BigEndian(data, ref offset),
                    height = ReadInt32BigEndian(data, ref offset),
                    scaling_ratio = ReadInt32BigEndian(data, ref offset),
                    screen_width = ReadInt32BigEndian(data, ref offset),
                    screen_height = ReadInt32BigEndian(data, ref offset)
                };

                int pngSize = length - offset;
                if (pngSize > 0)
                {
                    pngData = new byte[pngSize];
                    Buffer.BlockCopy(data, offset, pngData, 0, pngSize);
                    screen_width = imageInfo.Value.screen_width;
                    screen_height = imageInfo.Value.screen_height;
                    hotspot_x = imageInfo.Value.hotspot_x;
                    hotspot_y = imageInfo.Value.hotspot_y;
                    double X = 1.0 * info.encode_w / imageInfo.Value.screen_width;
                    double Y = 1.0 * info.encode_h / imageInfo.Value.screen_height;
                    double x = X * (info.position_x - hotspot_x);
                    double y = Y * (info.position_y - hotspot_y);
                    double w = X * imageInfo.Value.width;
                    double h = Y * imageInfo.Value.height;
                    XmppService.EventAggregator.EventAggregator<XmppService.EventArgs.MouseDataEventArg>.Instance
                        .Publish(null, new XmppService.EventArgs.MouseDataEventArg { PositionX = x, PositionY = y, Width = w, Height = h, YWidth = imageInfo.Value.width, YHeight = imageInfo.Value.height, Data = pngData, isMouseShow = info.show_cursor == 1 }, null);
                }
            }
            else
            {
                if (pX != info.position_x || pY != info.position_y)
                {
                    double X = 1.0 * info.encode_w / screen_width;
                    double Y = 1.0 * info.encode_h / screen_height;
                    double x = X * (info.position_x - hotspot_x);
                    double y = Y * (info.position_y - hotspot_y);
                    XmppService.EventAggregator.EventAggregator<XmppService.EventArgs.MouseDataEventArg>.Instance
                        .Publish(null, new XmppService.EventArgs.MouseDataEventArg { PositionX = x, PositionY = y, Data = null, isMouseShow = info.show_cursor == 1 }, null);
                }
            }
            pX = info.position_x;
            pY = info.position_y;

            LogData(_currentPeerId, info, imageInfo, pngData != null ? pngData.Length : 0);

        }

        private static void LogData(int peerId, CursorDataInfo info,
            CursorImageInfo? imageInfo, int pngSize)
        {
            if (imageInfo.HasValue)
            {
                var img = imageInfo.Value;
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CursorDataHeader
        {
            public byte index_packet;
            public byte last_packet;
            public ushort data_size;
            public uint capture_timestamp;
        }

        private class ReassemblyUnit
        {
            public uint Timestamp { get; set; }             // 所属的捕获时间戳（标识所属的原始数据）
            public ushort TotalSize { get; set; }          // 完整原始数据的大小（即数据总长度）
            public byte TotalPackets { get; set; }         // 完整原始数据的总分片数（即需要等待的分片总数）
            public byte ReceivedCount { get; set; }        // 已接收的分片总数（用于判断是否完整接收）
            public ushort MaxPacketSize { get; set; }      // 理论分片大小（比如 1100 字节，前面的小分片数量以此分片大小为准）
            public long LastReceiveTime { get; set; }      // 最后一个接收到该数据的分片的时间
            public bool[] ReceivedMap { get; set; }        // 记录每个分片是否已接收（用于去重和判断是否完整）
            public byte[] Data { get; set; } = Array.Empty<byte>(); // 原始分片数据
        }

        /// <summary>
        /// 这段代码实现了一个数据分片重组工具，​：
        /// 为了应对网络传输的限制（最大只能传 1500 字节 ），发送端会把大块的原始数据（≥1100 字节 ）拆分成多个 1100 字节的小分片，最后一个 “最大分片” 是剩余的不足 1100 字节的部分。这些分片在网络中传输时会记录 “自己是第几个分片” 以及 “总共有几个分片”，这样接收端才能把小分片重新拼起来，还原出完整的原始大数据 。
        /// 整体流程：
        /// 接收分片：外部传入数据分片（通过 HandleDataPacket ）。
        /// 分片入库：把分片存到合适的 “重组单元”（ReassemblyUnit ）里。
        /// 清理过期：定期检查并清理超时的重组单元，防止内存泄漏 / 不完整数据堆积。
        /// 重组完整数据：当一个重组单元的所有分片都收到后，拼出完整数据，并通过回调函数交给外部处理。
        /// </summary>
        private class MouseDataReassembler
        {
            private const ushort MaxPacketSize = 1100;    // 理论的最大分片大小（小于1100字节的数据，看成一个完整的分片）
            private const long TimeoutMs = 30000;          // 30秒超时时间（重组单元存在的最大时间）
            private const long CleanupIntervalMs = 5000;  // 每5秒执行一次清理
            private readonly object _lock = new();
            private readonly Dictionary<uint, ReassemblyUnit> _units = new();
            private long _lastCleanup;

            public Action<byte[], int>? DataCallback { get; set; }

            public void HandleDataPacket(byte[] data)
            {
                if (data == null || data.Length < 8) return;

                CursorDataHeader header = new();
                int offset = 0;

                header.index_packet = data[offset++];
                header.last_packet = data[offset++];
                header.data_size = ReadUInt16BigEndian(data, ref offset);
                header.capture_timestamp = ReadUInt32BigEndian(data, ref offset);

                int packetDataLength = data.Length - 8;
                byte[] packetData = new byte[packetDataLength];
                Buffer.BlockCopy(data, 8, packetData, 0, packetDataLength);

                lock (_lock)
                {
                    CleanupStale(); // 检查超时包，清理掉超时的重组单元
                    ProcessPacket(header, packetData);
                }
            }
            private void ProcessPacket(CursorDataHeader header, byte[] payload)
            {
                uint timestamp = header.capture_timestamp;

                if (!_units.TryGetValue(timestamp, out var unit))
                {
                    byte totalPackets = (byte)((header.data_size + MaxPacketSize - 1) / MaxPacketSize);
                    if (header.index_packet >= totalPackets)
                        return;

                    unit = new ReassemblyUnit
                    {
                        Timestamp = timestamp,
                        TotalSize = header.data_size,
                        TotalPackets = totalPackets,
                        ReceivedMap = new bool[totalPackets],
                        LastReceiveTime = GetCurrentTimeMs(),
                        Data = new byte[header.data_size]
                    };
                    _units.Add(timestamp, unit);
                }
                else
                {
                    unit.LastReceiveTime = GetCurrentTimeMs();
                }

                if (AddPacketToUnit(unit, header.index_packet, payload))
                {
                    if (IsUnitComplete(unit))
                    {
                        DataCallback?.Invoke(unit.Data, unit.Data.Length);
                        _units.Remove(timestamp);
                    }
                }
            }

            private bool AddPacketToUnit(ReassemblyUnit unit, byte packetIndex, byte[] payload)
            {
                if (packetIndex >= unit.TotalPackets)
                    return false;

                if (unit.ReceivedMap[packetIndex])
                    return false;

                if (unit.MaxPacketSize == 0)
                    unit.MaxPacketSize = (ushort)payload.Length;

                int offset = packetIndex * unit.MaxPacketSize;
                int expectedLength = (packetIndex == unit.TotalPackets - 1)
                    ? unit.TotalSize - offset
                    : unit.MaxPacketSize;

                if (payload.Length != expectedLength)
                    return false;

                Buffer.BlockCopy(payload, 0, unit.Data, offset, expectedLength);
                unit.ReceivedMap[packetIndex] = true;
                unit.ReceivedCount++;

                return true;
            }

            private void CleanupStale()
            {
                long now = GetCurrentTimeMs();
                if (now - _lastCleanup < CleanupIntervalMs) return;

                _lastCleanup = now;

                var staleKeys = new List<uint>();

                foreach (var kvp in _units)
                {
                    if (now - kvp.Value.LastReceiveTime > TimeoutMs)
                    {
                        staleKeys.Add(kvp.Key);
                    }
                }

                foreach (var key in staleKeys)
                {
                    _units.Remove(key);
                }
            }

            // 添加完整性检查方法
            private static bool IsUnitComplete(ReassemblyUnit unit)
                => unit.ReceivedCount >= unit.TotalPackets;

            private static long GetCurrentTimeMs()
                => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CursorDataInfo
        {
            public byte data_type;
            public byte contain_image_data;
            public ushort data_size;
            public int position_x;
            public int position_y;
            public int encode_w;
            public int encode_h;
            public byte show_cursor;
            public byte res_8;
            public ushort res_16;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CursorImageInfo
        {
            public int hotspot_x;
            public int hotspot_y;
            public int width;
            public int height;
            public int scaling_ratio;
            public int screen_width;
            public int screen_height;
        }
    }
}
