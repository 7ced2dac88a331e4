/*
 * Turns a tab-separated MAC5 text file into material records for inventory import. The module
 * keeps the caller's database utility, open connection and staff, shop and language ids from
 * construction. Each non-blank line becomes one record appended to the caller's list, and an empty
 * result is reported through resultText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MySql.Data.MySqlClient;
using POSMySQL.POSControl;

namespace POSInventoryPOROModule
{
    [Serializable]
    public class ImportMAC5FromTextFile_Data
    {
        public string MaterialCode;
        public string MaterialName;
        public decimal MaterialAmount;
    }

    public class POSInventoryPOROModule
    {
        private CDBUtil dbUtil;
        private MySqlConnection conn;
        private int staffId;
        private int shopId;
        private int langId;

        /// <summary>
        /// Only stores what it is given and opens nothing, so the caller owns the connection's
        /// lifetime.
        /// </summary>
        public POSInventoryPOROModule(CDBUtil dbUtil, MySqlConnection conn, int staffId, int shopId, int langId)
        {
            this.dbUtil = dbUtil;
            this.conn = conn;
            this.staffId = staffId;
            this.shopId = shopId;
            this.langId = langId;
        }

        // A MAC5 text file holds one material a line: code, name and amount, separated by tabs.
        public bool ImportExportDataFromMAC5_ReadDataFromMAC5TextFile(string fileName, ref List<ImportMAC5FromTextFile_Data> dataList, ref string resultText)
        {
            // The whole file is read into memory at once.
            foreach (string line in File.ReadAllLines(fileName))
            {
                // Whitespace-only lines are skipped, so a file of only newlines yields no records.
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                // A line with fewer than three fields throws IndexOutOfRangeException, and a bad
                // amount throws FormatException from decimal.Parse; neither is caught here.
                string[] fields = line.Split('\t');
                ImportMAC5FromTextFile_Data data = new ImportMAC5FromTextFile_Data();
                data.MaterialCode = fields[0];
                data.MaterialName = fields[1];
                // For example "A1\tSugar\t2.5" gives code A1, name Sugar and amount 2.5.
                data.MaterialAmount = decimal.Parse(fields[2]);
                dataList.Add(data);
            }
            // The list is not cleared first, so records already in it count toward this check.
            if (dataList.Count == 0)
            {
                resultText = "No data in file";
                return false;
            }
            return true;
        }
    }
}
