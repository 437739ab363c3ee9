using System.Threading.Tasks;

namespace Library.Common
{
    /// <summary>
    /// Each call maps the response DTO to a business object; the Cyretix forms require the DTO to
    /// carry the shared response envelope.
    /// </summary>
    public interface ICyretixRestClient
    {
        Task<TRespBo> ExecuteGet<TRespDto, TRespBo>(string uri) where TRespDto : CyretixResponseDto;
        Task<TRespBo> ExecutePost<TReqBo, TReqDto, TRespDto, TRespBo>(string uri, TReqBo requestBody)  where TRespDto : CyretixResponseDto;
        Task<TRespBo> ExecutePost<TRespDto, TRespBo>(string uri) where TRespDto : CyretixResponseDto;
        Task ExecutePost<TReqBo, TReqDto>(string uri, TReqBo requestBody);
        /// <summary>
        /// For endpoints whose response lacks that envelope, so there is no DTO constraint.
        /// </summary>
        Task<TRespBo> ExecuteGetWithNonCyretixResponse<TRespDto,TRespBo>(string uri);
        /// <summary>
        /// A post whose answer is a bare boolean and not a DTO.
        /// </summary>
        Task ExecutePostWithBoolResponse<TReqBo, TReqDto>(string uri, TReqBo requestBody);
    }
}
