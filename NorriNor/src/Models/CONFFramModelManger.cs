/*
 * Keeps one shared pool of conference frame slots, each a CONFFrameModel holding a fresh
 * FrameModel. Callers reach it through Instance, fill it once with CreateCanche, then read the
 * list or its size.
 */
using System.Collections.Generic;
using NorriNor.Models.VideoManager;

namespace NorriNor.Models
{
    public class CONFFramModelManger
    {
        private static CONFFramModelManger instane = new CONFFramModelManger();
        public static CONFFramModelManger Instance => instane;

        /// <summary>
        /// Static, so every instance of the manager sees this same list.
        /// </summary>
        static List<CONFFrameModel> CONFFrameModels = new List<CONFFrameModel>();

        public List<CONFFrameModel> GetONFFrameModels()
        {
            return CONFFrameModels;
        }

        public void CreateCanche(int cout)
        {
            // Fills only an empty pool: CreateCanche(4) then CreateCanche(6) leaves four slots,
            // and a cout of zero or less adds none.
            if (CONFFrameModels.Count == 0)
            {
                for (int i = 0; i < cout; i++)
                {
                    CONFFrameModels.Add(new CONFFrameModel() { FrameModel = new FrameModel() });
                }
            }
        }

        public void Clear()
        {
        }

        public int Count()
        {
            return CONFFrameModels.Count;
        }
    }
}
