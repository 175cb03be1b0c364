using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using CallService.DAL;
using Newtonsoft.Json.Linq;


namespace CallService.MediaHelper
{
    internal class DataChannelHelper
    {
        #region Mouse Data
        private static int mode = 1;
        private static int pX = 0;
        private static int pY = 0;
        private static int screen_width = 0;
        private static int screen_height = 0;
        private static int hotspot_x = 0;
        private static int hotspot_y = 0;
        public static void HandleDataChannelMessage(int peer_connection_id, IntPtr msg, int msg_size, bool msg_binary)
        {
            if (msg_binary)
            {
                HandleMouseData(peer_connection_id, msg, msg_size);
            }
            else
            {
                var sharingPeer = ConferenceData.Instance.PeerConnectionInfoList.Find(p => p.PeerConnectionId == peer_connection_id);
                if (sharingPeer != null)
                {
                    if (mode == 1)
                    {
                        if (sharingPeer.IsFirstReceive)
                        {
                            string jsonStr = Marshal.PtrToStringAnsi(msg);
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
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct CursorDataInfo
        {
            public byte data_type;
            public byte contain_image_data;
            public ushort data_size;
            public uint absolute_capture_timestamp;
            public int position_x;
            public int position_y;
            public int encode_w;
            public int encode_h;
            public byte show_cursor;
            public byte res_8;
            public ushort res_16;
        }

        /// <summary>
        /// // png 图片相关参数
        /// </summary>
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
        private static void HandleMouseData(int peer_connection_id, IntPtr msg, int msg_size)
        {
            if (msg == IntPtr.Zero || msg_size <= 0 || msg_size < Marshal.SizeOf<CursorDataInfo>()) return;

            // 将非托管内存数据复制到托管数组
            byte[] managedBuffer = new byte[msg_size];
            Marshal.Copy(msg, managedBuffer, 0, msg_size);

            // 使用内存流处理二进制数据
            using var stream = new MemoryStream(managedBuffer);
            using var reader = new BinaryReader(stream);

            // 读取CursorDataInfo结构体
            var cursorInfo = new CursorDataInfo
            {
                data_type = reader.ReadByte(),
                contain_image_data = reader.ReadByte(),
                data_size = ReadUInt16BigEndian(reader),
                absolute_capture_timestamp = ReadUInt32BigEndian(reader),
                position_x = ReadInt32BigEndian(reader),
                position_y = ReadInt32BigEndian(reader),
                encode_w = ReadInt32BigEndian(reader),
                encode_h = ReadInt32BigEndian(reader),
                show_cursor = reader.ReadByte(),
                res_8 = reader.ReadByte(),
                res_16 = ReadUInt16BigEndian(reader)
            };

            CursorImageInfo? imageInfo = null;
            byte[] pngData = null;
            if (cursorInfo.contain_image_data != 0)
            {
                if (stream.Length - stream.Position < Marshal.SizeOf<CursorImageInfo>()) return;

                imageInfo = new CursorImageInfo
                {
                    hotspot_x = ReadInt32BigEndian(reader),
                    hotspot_y = ReadInt32BigEndian(reader),
                    width = ReadInt32BigEndian(reader),
                    height = ReadInt32BigEndian(reader),
                    scaling_ratio = ReadInt32BigEndian(reader),
                    screen_width = ReadInt32BigEndian(reader),
                    screen_height = ReadInt32BigEndian(reader)
                };


                // 获取剩余PNG数据
                int pngSize = (int)(stream.Length - stream.Position);
                pngData = reader.ReadBytes(pngSize);
                screen_width = imageInfo.Value.screen_width;
                screen_height = imageInfo.Value.screen_height;
                hotspot_x = imageInfo.Value.hotspot_x;
                hotspot_y = imageInfo.Value.hotspot_y;
                double X = 1.0 * cursorInfo.encode_w / imageInfo.Value.screen_width;
                double Y = 1.0 * cursorInfo.encode_h / imageInfo.Value.screen_height;
                double x = X * (cursorInfo.position_x - hotspot_x);
                double y = Y * (cursorInfo.position_y - hotspot_y);
                double w = X * imageInfo.Value.width;
                double h = Y * imageInfo.Value.height;
                XmppService.EventAggregator.EventAggregator<XmppService.EventArgs.MouseDataEventArg>.Instance
                        .Publish(null, new XmppService.EventArgs.MouseDataEventArg { PositionX = x, PositionY = y, Width = w, Height = h, YWidth = imageInfo.Value.width, YHeight = imageInfo.Value.height, Data = pngData, isMouseShow = cursorInfo.show_cursor == 1 }, null);
            }
            else
            {
                if (pX != cursorInfo.position_x || pY != cursorInfo.position_y)
                {
                    double X = 1.0 * cursorInfo.encode_w / screen_width;
                    double Y = 1.0 * cursorInfo.encode_h / screen_height;
                    double x = X * (cursorInfo.position_x - hotspot_x);
                    double y = Y * (cursorInfo.position_y - hotspot_y);
                    XmppService.EventAggregator.EventAggregator<XmppService.EventArgs.MouseDataEventArg>.Instance
                        .Publish(null, new XmppService.EventArgs.MouseDataEventArg { PositionX = x, PositionY = y, Data = null, isMouseShow = cursorInfo.show_cursor == 1 }, null);
                }
            }
            pX = cursorInfo.position_x;
            pY = cursorInfo.position_y;
            // 记录数据日志
            LogData(peer_connection_id, cursorInfo, imageInfo, pngData?.Length ?? 0);
        }

        // 自定义大端序读取方法
        private static ushort ReadUInt16BigEndian(BinaryReader reader)
        {
            byte b1 = reader.ReadByte();
            byte b2 = reader.ReadByte();
            return (ushort)((b1 << 8) | b2);
        }

        private static uint ReadUInt32BigEndian(BinaryReader reader)
        {
            return (uint)((reader.ReadByte() << 24) |
                          (reader.ReadByte() << 16) |
                          (reader.ReadByte() << 8) |
                          reader.ReadByte());
        }

        private static int ReadInt32BigEndian(BinaryReader reader)
        {
            return (int)ReadUInt32BigEndian(reader); // 保持与原始逻辑一致
        }
        #endregion Mouse Data
        #region Mouse Data Handle Method
        // 日志记录
        private static void LogData(int peerId, CursorDataInfo info,
            CursorImageInfo? imageInfo, int pngSize)
        {
            if (imageInfo.HasValue)
            {
                var img = imageInfo.Value;
            }
        }
        #endregion Mouse Data Handle Method
    }
}
