namespace SharedObjects
{
    /// <summary>
    /// Values are implicitly 0, 1, 2; reordering or inserting members renumbers them.
    /// </summary>
    public enum TipoComanda
    {
        //Normale comanda
        NORMALE,
        //Comanda per Glovo da mandare prima a mail
        CONSEGNAM,
        //Comanda da Ubereats
        UBER
    }
}
