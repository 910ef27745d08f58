// Stand-in for the remote tax-free server: its store, one XML file holding the users, the
// document counter and every issued cheque, rewritten after each change so that separate runs
// see the same cheques.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using CyroNia.common.dic;
using CyroNia.common.util;
using TalviTia.GripsNow.Interfaces;
using TalviTia.GripsNow.SocketClient.GMX.V1303;

namespace TaxFreeServer
{
    [XmlRoot("TaxFreeServerStore")]
    public class StoreData
    {
        [XmlAttribute] public long LastSerial;
        [XmlElement("User")] public List<StoreUser> Users = new List<StoreUser>();
        [XmlElement("Cheque")] public List<StoredCheque> Cheques = new List<StoredCheque>();
        /// <summary>Card number prefixes by issuing country, entered by hand; they answer the
        /// condensed TRED table and tourist eligibility by card.</summary>
        [XmlElement("CardRange")] public List<CardRange> CardRanges = new List<CardRange>();
        /// <summary>Desk configurations by shop country (its Shop.ShopCountryCode), entered with --desk.</summary>
        [XmlElement("DeskConfiguration")] public List<DeskConfiguration> DeskConfigurations = new List<DeskConfiguration>();
    }

    public class CardRange
    {
        [XmlAttribute] public int Country;
        [XmlAttribute] public string PrefixFrom;
        [XmlAttribute] public string PrefixTo;
    }

    public class StoreUser
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Password;
    }

    public class StoredCheque
    {
        public const string Issued = "Issued", Voided = "Voided", Replaced = "Replaced";

        [XmlAttribute] public long TransactionId;
        [XmlAttribute] public string Status = Issued;
        public DateTime? VoidDateTime;
        public DateTime? ConfirmationDateTime;
        public string ReplacedBy;
        public ChequeResponseType Cheque;
    }

    public class Store
    {
        private readonly string path;
        private readonly StoreData data;
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(StoreData));
        private readonly Dictionary<int, string> nationalIds = new Dictionary<int, string>();

        public Store(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                using (var reader = File.OpenRead(path)) data = (StoreData)serializer.Deserialize(reader);
            }
            else
            {
                data = new StoreData();
                Save();
            }
        }

        public object Sync { get { return data; } }

        public IEnumerable<StoredCheque> Cheques { get { return data.Cheques; } }

        public IEnumerable<CardRange> CardRanges { get { return data.CardRanges; } }

        public IEnumerable<DeskConfiguration> DeskConfigurations { get { return data.DeskConfigurations; } }

        /// <summary>Keeps a desk configuration (006 XML) for the country of its shop, replacing the one before.</summary>
        public void SetDeskConfiguration(string file)
        {
            DeskConfiguration desk;
            using (var reader = File.OpenRead(file)) desk = (DeskConfiguration)new XmlSerializer(typeof(DeskConfiguration)).Deserialize(reader);
            lock (Sync)
            {
                data.DeskConfigurations.RemoveAll(d => d.Shop.ShopCountryCode == desk.Shop.ShopCountryCode);
                data.DeskConfigurations.Add(desk);
                Save();
            }
        }

        public void SetUser(string name, string password)
        {
            lock (Sync)
            {
                data.Users.RemoveAll(u => u.Name == name);
                data.Users.Add(new StoreUser { Name = name, Password = password });
                Save();
            }
        }

        public bool CheckUser(string name, string password)
        {
            return data.Users.Any(u => u.Name == name && u.Password == password);
        }

        public StoredCheque Find(string numericDocIdentifier)
        {
            return data.Cheques.FirstOrDefault(c => c.Cheque.NumericDocIdentifier == numericDocIdentifier);
        }

        public StoredCheque Find(long transactionId)
        {
            return data.Cheques.FirstOrDefault(c => c.TransactionId == transactionId);
        }

        /// <summary>Gives the cheque the next document identifier and transaction id and keeps it.</summary>
        public StoredCheque Add(ChequeResponseType cheque, int shopCountry, long shopId)
        {
            long serial = ++data.LastSerial;
            string nationalId = NationalId(shopCountry);
            int storeDigits = 7 - nationalId.Length;
            string store = (shopId % (long)Math.Pow(10, storeDigits)).ToString().PadLeft(storeDigits, '0');
            string numeric = VerhoeffCheck.appendCheckDigit((nationalId.Length == 2 ? "05" : "06") + "00" + nationalId + store
                + (serial % 100000000).ToString().PadLeft(8, '0'));
            cheque.NumericDocIdentifier = numeric;
            int first = nationalId.Length == 2 ? 6 : 5;
            cheque.DelimitedDocIdentifier = numeric.Substring(0, first) + "." + numeric.Substring(first, 11 - first) + "." + numeric.Substring(11, 4) + "." + numeric.Substring(15);
            StoredCheque stored = new StoredCheque { TransactionId = serial, Cheque = cheque };
            data.Cheques.Add(stored);
            Save();
            return stored;
        }

        /// <summary>The national part of a DIC-20 for the shop's country: the number whose DIC
        /// the project's DIC parser reads back as that country; "00" when none does.</summary>
        private string NationalId(int isoCountry)
        {
            string id;
            if (nationalIds.TryGetValue(isoCountry, out id)) return id;
            id = "00";
            for (int n = 1; n < 100; n++)
            {
                string candidate = n.ToString();
                string probe = VerhoeffCheck.appendCheckDigit((candidate.Length == 2 ? "05" : "06") + "00" + candidate
                    + new string('0', 7 - candidate.Length) + "00000001");
                try
                {
                    if (new DIC(probe, DIC.Type.CYRONIA).getCountry() == isoCountry) { id = candidate; break; }
                }
                catch (Exception) { }
            }
            nationalIds[isoCountry] = id;
            return id;
        }

        public void Save()
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            string temp = path + ".tmp";
            using (XmlWriter writer = XmlWriter.Create(temp, settings))
            {
                writer.WriteStartDocument();
                writer.WriteComment(" Store of the TaxFreeServer stand-in (stubs/TaxFreeServer): users, document counter, issued cheques. ");
                serializer.Serialize(writer, data);
            }
            if (File.Exists(path)) File.Delete(path);
            File.Move(temp, path);
        }
    }
}
