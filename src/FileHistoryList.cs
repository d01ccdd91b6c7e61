/*
 * Keeps the most recently used file names in application settings, at most five, oldest first. The
 * list is written back to the settings on every add, and GetItems counts from the newest entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PetriTool
{
    public class FileHistoryList
    {
        int size = 5;
        private StringCollection fileHistoryList = new StringCollection();

        public FileHistoryList()
        {
            Load();
        }

        public void Load()
        {
            fileHistoryList = Properties.Settings.Default.FileHistoryList;
        }

        public void Save()
        {
            Properties.Settings.Default.FileHistoryList = fileHistoryList;
            Properties.Settings.Default.Save();
        }

        public void Add(string filename)
        {
            // A name already present is moved to the end as the newest, so the count does not
            // change.
            if (fileHistoryList.Contains(filename))
            {
                fileHistoryList.Remove(filename);
                fileHistoryList.Add(filename);
                Save();
                return;
            }


            // Once the list holds size names, the oldest one at index 0 is dropped to make room.
            if (fileHistoryList.Count < size)
            {
                fileHistoryList.Add(filename);
            }
            else
            {
                //az elso kitorlese
                fileHistoryList.RemoveAt(0);
                //uj hozzaadasa
                fileHistoryList.Add(filename);
            }

            Save();
        }

        /// <summary>
        /// One-based from the newest. With [a, b, c], GetItems(1) is c, GetItems(3) is a, and
        /// GetItems(0) or GetItems(4) gives null.
        /// </summary>
        public string GetItems(int index)
        {
            if (index <= 0 || index > fileHistoryList.Count)
                return null;

            int p = fileHistoryList.Count - index;
            return fileHistoryList[p];
        }

        public int Size
        {
            get { return size; }
        }
    }
}
