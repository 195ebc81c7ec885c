/*
 * Holds an amount owed between two Person items and raises AmountChanged, FromChanged or ToChanged
 * whenever the amount or a person reference is set, and also when a referenced person's name or
 * email changes. The From and To setters move those person subscriptions from the old person to
 * the new one. Load resolves the From and To guids through FindItem<Person> and assigns through
 * the properties, so loading raises the same events; Save writes the matching Balance element.
 */
using System;
using System.Xml;

namespace AlneNex.DutchTab.Mobile {
  class Balance : UniqueItem {
    #region Constructeurs
    public Balance() { }

    public Balance(Guid guid) : base(guid) { }

    public Balance(Person from, Person to, float amount) {
      m_from = from;
      m_to = to;
      m_amount = amount;
    }
    #endregion

    #region Listener handling AmountChanged
    /// <summary>
    /// The public accessors only forward to this private event, and OnAmountChanged checks it for
    /// null before raising, so setting Amount with no listener does nothing more.
    /// </summary>
    private event EventHandler m_amountChanged;
    public event EventHandler AmountChanged {
      add { m_amountChanged += value; }
      remove { m_amountChanged -= value; }
    }
    #endregion

    #region Implémentation des propriétés Donnée

    public float Amount {
      get { return m_amount; }
      set {
        m_amount = value;
        OnAmountChanged();
      }
    }

    private void OnAmountChanged() {
      if (m_amountChanged != null) {
        m_amountChanged(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Listener handling FromChanged
    private event EventHandler m_fromChanged;
    public event EventHandler FromChanged {
      add { m_fromChanged += value; }
      remove { m_fromChanged -= value; }
    }
    #endregion
    #region Relation 1:1 FromPerson (Person)
    /// <summary>
    /// Unhooking from the old person before assigning keeps a replaced person's later edits from
    /// raising FromChanged here; the event is raised on every set, even when the same person or
    /// null is assigned.
    /// </summary>
    public Person From {
      get { return m_from; }
      set {
        if (m_from != null) {
          m_from.EmailChanged -= new EventHandler(FromPerson_Changed);
          m_from.NameChanged -= new EventHandler(FromPerson_Changed);
        }
        m_from = value;
        if (m_from != null) {
          m_from.EmailChanged += new EventHandler(FromPerson_Changed);
          m_from.NameChanged += new EventHandler(FromPerson_Changed);
        }
        OnFromChanged();
      }
    }

    /// <summary>
    /// Forwards a name or email change of the current From person as FromChanged, so listeners
    /// refresh as if the reference itself had changed.
    /// </summary>
    private void FromPerson_Changed(object sender, EventArgs e) {
      OnFromChanged();
    }

    private void OnFromChanged() {
      if (m_fromChanged != null) {
        m_fromChanged(this, EventArgs.Empty);
      }
    }

    #endregion

    #region Listener handling ToChanged
    private event EventHandler m_toChanged;
    public event EventHandler ToChanged {
      add { m_toChanged += value; }
      remove { m_toChanged -= value; }
    }
    #endregion
    #region Relation 1:1 ToPerson (Person)
    public Person To {
      get { return m_to; }
      set {
        if (m_to != null) {
          m_to.EmailChanged -= new EventHandler(ToPerson_Changed);
          m_to.NameChanged -= new EventHandler(ToPerson_Changed);
        }
        m_to = value;
        if (m_to != null) {
          m_to.EmailChanged += new EventHandler(ToPerson_Changed);
          m_to.NameChanged += new EventHandler(ToPerson_Changed);
        }
        OnToChanged();
      }
    }

    private void ToPerson_Changed(object sender, EventArgs e) {
      OnToChanged();
    }

    private void OnToChanged() {
      if (m_toChanged != null) {
        m_toChanged(this, EventArgs.Empty);
      }
    }

    #endregion

    #region Données
    private Person m_from;
    private Person m_to;
    private float m_amount;
    #endregion

    #region UniqueItem Membres

    /// <summary>
    /// Absent or empty From and To attributes, or guids that match no Person, leave those
    /// references as they were. A missing Amount attribute or a malformed value throws inside the
    /// try and yields false, though any From or To already assigned stays set.
    /// </summary>
    public override bool Load(XmlNode node) {
      try {
        XmlAttribute attribute = node.Attributes["From"];
        if (attribute != null && !string.IsNullOrEmpty(attribute.Value)) {
          Person person = FindItem<Person>(XmlConvert.ToGuid(attribute.Value));
          if (person != null) {
            From = person;
          }
        }
        attribute = node.Attributes["To"];
        if (attribute != null && !string.IsNullOrEmpty(attribute.Value)) {
          Person person = FindItem<Person>(XmlConvert.ToGuid(attribute.Value));
          if (person != null) {
            To = person;
          }
        }
        Amount = XmlConvert.ToSingle(node.Attributes["Amount"].Value);

        return true;
      } catch {
        return false;
      }
    }

    public override void Save(XmlWriter writer) {
      writer.WriteStartElement("Balance");
      writer.WriteAttributeString("Guid", XmlConvert.ToString(Guid));

      if (From != null) {
        writer.WriteAttributeString("From", XmlConvert.ToString(From.Guid));
      }
      if (To != null) {
        writer.WriteAttributeString("To", XmlConvert.ToString(To.Guid));
      }
      // Written in XmlConvert's culture-independent form, which is the form ToSingle in Load
      // parses back.
      writer.WriteAttributeString("Amount", XmlConvert.ToString(Amount));

      writer.WriteEndElement(); // Balance
    }

    #endregion
  }
}
