/*
 * Value sets used by the SISS models. Several pairs encode the same choice with different
 * spellings, so use the member that matches the target field's type.
 */
namespace LocalServiceManager.Models.SISS
{
    public enum EsitoOperazioneOttieniDocumento
    {
        FIRMA_OK,
        FIRMA_LEGALE_RIFIUTATA
    }

    public enum FirmaMarca
    {
        FIRMA,
        FIRMAMARCA,
        MARCA
    }

    public enum Firmato
    {
        FALSE,
        TRUE
    }

    /// <summary>
    /// FirmatoSN and YesNo hold the same letters in opposite order, so their numbers differ: S is 1
    /// in FirmatoSN but 0 in YesNo.
    /// </summary>
    public enum FirmatoSN
    {
        N,
        S
    }

    public enum Formato
    {
        PDF,
        TEXT,
        JPEG
    }

    public enum FormatoIT
    {
        PDF,
        TESTO,
        JPEG
    }

    public enum OKKO
    {
        OK,
        KO
    }

    public enum OperationResult
    {
        OK,
        AUTORIZZAZIONE_FALLITA,
        FIRMA_LEGALE_RIFIUTATA,
        FIRMA_KO,
        MARCA_KO,
        KO
    }

    public enum PDLState
    {
        A,
        D
    }

    public enum Provider
    {
        SISS,
        SISSWAY
    }

    public enum SessoCittadino
    {
        M,
        F
    }

    public enum SiNo
    {
        SI,
        NO
    }

    public enum TipoFirma
    {
        OPERATORE,
        LEGALE_OPERATORE
    }

    public enum YesNo
    {
        S,
        N
    }
}
