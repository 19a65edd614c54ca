/*
 * Provides the /them-mon-an page, which collects one MonAn and a list of ChiTietMonAn detail rows
 * and then posts the MonAn followed by each detail through IApiService. On initialization it asks
 * IMonAnService for an Id. Typing a name replaces that Id with a lowercase slug of the name made
 * of ASCII letters and digits. The child ThemChiTietMonAn edits the detail rows and receives the
 * form's DanhSachChiTiet list and the current Id; the parent's three detail handlers only write to
 * the console. Submitting passes through EditForm validation into HandleValidSubmit, which acts
 * only after the submit button's click has set submitcheck. After success, ResetForm rebuilds the
 * model and fetches a new Id.
 */
using API.HeThong;
using API.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Admin.Components.Layout;
using Admin.Service.IService;

namespace Admin.Components.Pages.QuanLySanPham
{
    [Layout(typeof(MainLayout))]
    [Route("/them-mon-an")]
    public class ThemMonAn : ComponentBase
    {
        [Inject] private XulyId xulyId { get; set; }
        [Inject] private IUploadService UploadService { get; set; }
        [Inject] private IApiService apiService { get; set; }
        [Inject] private IMonAnService monAnService { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// ResetForm replaces this whole object, so every binding and every child parameter reads
        /// from the new instance on the next render.
        /// </summary>
        MonAnFormModel model = new MonAnFormModel();
        private string successMessage = "";
        private bool showSuccessMessage = false;
        /// <summary>
        /// Set to true by the submit button's click; HandleValidSubmit does nothing unless it is
        /// true, and its two post-failure branches set it back to false.
        /// </summary>
        private bool submitcheck = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The stylesheet link is emitted as markup on every render, inside the page body.
            builder.AddMarkupContent(0, "<link href=\"css/ThemMonAn.css\" rel=\"stylesheet\">\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "header");
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "class", "back-btn");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GoBack));
            builder.AddMarkupContent(8, "<i class=\"fas fa-arrow-left\"></i> Quay lại\r\n");
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n");
            builder.AddMarkupContent(10, "<h1>🍽\uFE0F Thêm Món Ăn</h1>");
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "form-container");

            if (showSuccessMessage)
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "success-message");
                builder.AddContent(16, successMessage);
                builder.CloseElement();
            }

            // EditForm cascades an EditContext to the inputs and raises OnValidSubmit only when
            // validation reports no errors.
            builder.OpenComponent<EditForm>(17);
            builder.AddComponentParameter(18, "Model", model);
            builder.AddComponentParameter(19, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(20, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<DataAnnotationsValidator>(21);
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(22, "\r\n");

                formBuilder.OpenElement(23, "div");
                formBuilder.AddAttribute(24, "class", "form-section");
                formBuilder.AddMarkupContent(25, "<h3>📋 Thông tin món ăn</h3>\r\n");

                formBuilder.OpenElement(26, "div");
                formBuilder.AddAttribute(27, "class", "form-group");
                formBuilder.AddMarkupContent(28, "<label>Tên món ăn</label>\r\n");
                formBuilder.OpenComponent<InputText>(29);
                // InputText passes unmatched parameters on to its input element, so this oninput
                // handler fires on every keystroke, while InputText itself writes Ten only on
                // change.
                formBuilder.AddComponentParameter(30, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnTenChanged));
                formBuilder.AddComponentParameter(31, "Value", model.MonAn.Ten);
                formBuilder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.MonAn.Ten = value));
                formBuilder.AddComponentParameter(33, "ValueExpression", (Expression<Func<string>>)(() => model.MonAn.Ten));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(34, "\r\n");

                formBuilder.OpenElement(35, "div");
                formBuilder.AddAttribute(36, "class", "form-group");
                formBuilder.AddMarkupContent(37, "<label>Hạn sử dụng</label>\r\n");
                // The nullable type lets the date field be left empty, which stores null in
                // HanSuDung.
                formBuilder.OpenComponent<InputDate<DateTime?>>(38);
                formBuilder.AddComponentParameter(39, "Value", model.MonAn.HanSuDung);
                formBuilder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => model.MonAn.HanSuDung = value));
                formBuilder.AddComponentParameter(41, "ValueExpression", (Expression<Func<DateTime?>>)(() => model.MonAn.HanSuDung));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(42, "\r\n");

                formBuilder.OpenElement(43, "div");
                formBuilder.AddAttribute(44, "class", "form-group");
                formBuilder.AddMarkupContent(45, "<label>Mô tả</label>\r\n");
                formBuilder.OpenComponent<InputTextArea>(46);
                formBuilder.AddComponentParameter(47, "rows", "3");
                formBuilder.AddComponentParameter(48, "Value", model.MonAn.Mota);
                formBuilder.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.MonAn.Mota = value));
                formBuilder.AddComponentParameter(50, "ValueExpression", (Expression<Func<string>>)(() => model.MonAn.Mota));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();

                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(51, "\r\n");

                formBuilder.OpenComponent<ThemChiTietMonAn>(52);
                // HandleValidSubmit posts whatever this list holds at submit time, so any rows the
                // child adds must go into this same instance to be saved.
                formBuilder.AddComponentParameter(53, "DanhSachChiTiet", model.DanhSachChiTiet);
                // The Id passed here changes as the name is typed and after a reset, but
                // HandleValidSubmit overwrites each detail's MonAnId with the Id returned by the
                // server.
                formBuilder.AddComponentParameter(54, "MonAnId", model.MonAn.Id);
                formBuilder.AddComponentParameter(55, "ButtonText", "+ Tạm thêm");
                formBuilder.AddComponentParameter(56, "ShowFileUpload", true);
                formBuilder.AddComponentParameter(57, "ShowDescription", false);
                formBuilder.AddComponentParameter(58, "ShowStatus", false);
                formBuilder.AddComponentParameter(59, "ShowCancelButton", false);
                formBuilder.AddComponentParameter(60, "AllowEditInTable", true);
                formBuilder.AddComponentParameter(61, "OnThemChiTiet", EventCallback.Factory.Create<ChiTietMonAn>(this, OnChiTietAdded));
                formBuilder.AddComponentParameter(62, "OnXoaChiTiet", EventCallback.Factory.Create<ChiTietMonAn>(this, OnChiTietRemoved));
                formBuilder.AddComponentParameter(63, "OnSuaChiTiet", EventCallback.Factory.Create<ChiTietMonAn>(this, OnChiTietEdited));
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(64, "\r\n");

                formBuilder.OpenElement(65, "div");
                formBuilder.AddAttribute(66, "class", "form-actions");
                formBuilder.OpenElement(67, "button");
                formBuilder.AddAttribute(68, "type", "submit");
                // In the browser, the click fires before the form's submit event, so the flag is
                // already set when HandleValidSubmit runs.
                formBuilder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => submitcheck = true));
                formBuilder.AddAttribute(70, "class", "btn btn-primary");
                formBuilder.AddMarkupContent(71, "✅ Thêm món ăn và toàn bộ chi tiết");
                formBuilder.CloseElement();
                formBuilder.AddMarkupContent(72, "\r\n");
                formBuilder.OpenElement(73, "button");
                // With type="button", the reset button does not submit the form.
                formBuilder.AddAttribute(74, "type", "button");
                formBuilder.AddAttribute(75, "class", "btn btn-secondary");
                formBuilder.AddAttribute(76, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetForm));
                formBuilder.AddMarkupContent(77, "🔄 Làm mới");
                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // ResetForm calls this again, so each fresh form starts with a newly fetched Id that
            // typing a name then replaces.
            model.MonAn.Id = await monAnService.GetIdMonAn();
        }

        private async Task HandleValidSubmit()
        {
            try
            {
                if (submitcheck)
                {
                    // The MonAn is posted first because the details need its returned Id; a null
                    // response counts as failure and stops before any detail is sent.
                    var monAnResponse = await apiService.PostAsync<MonAn, MonAn>("MonAn", model.MonAn);

                    if (monAnResponse == null)
                    {
                        successMessage = $"❌ Lỗi khi thêm món ăn.";
                        showSuccessMessage = true;
                        submitcheck = false;
                        return;
                    }

                    // Details are posted one at a time, and the loop stops at the first null
                    // response; the MonAn and any details already posted stay saved, since nothing
                    // is undone here.
                    foreach (var chiTiet in model.DanhSachChiTiet)
                    {
                        chiTiet.MonAnId = monAnResponse.Id;
                        if (await apiService.PostAsync<ChiTietMonAn, ChiTietMonAn>("ChiTietMonAn", chiTiet) == null)
                        {
                            successMessage = $"❌ Lỗi khi thêm chi tiết món ăn.";
                            showSuccessMessage = true;
                            submitcheck = false;
                            return;
                        }
                    }

                    // Navigation happens only when at least one detail exists, and the message and
                    // reset below still run afterwards. For example, with two details both are
                    // posted, the page moves to /quanlysanpham, and then ResetForm runs. With zero
                    // details the page stays and shows the success message.
                    if (model.DanhSachChiTiet.Count > 0)
                    {
                        Navigation.NavigateTo("/quanlysanpham", forceLoad: false, replace: false);
                    }

                    successMessage = $"✅ Đã thêm món ăn và các chi tiết thành công.";
                    showSuccessMessage = true;
                    await ResetForm();
                }
            }
            catch (Exception ex)
            {
                // Covers exceptions from the posts and from the Id fetch inside ResetForm;
                // submitcheck is left unchanged here.
                successMessage = $"❌ Lỗi: {ex.Message}";
                showSuccessMessage = true;
            }
        }

        private async Task ResetForm()
        {
            // Replacing the model drops the entered name, date, description and every pending
            // detail row.
            model = new MonAnFormModel();
            await OnInitializedAsync();
            StateHasChanged();
        }

        /// <summary>
        /// Example with precomposed input "Cơm Gà": lowercasing and removing spaces give "cơmgà",
        /// "ơ" becomes "o", and the regex then drops "à", leaving "comg". Letters that carry tone
        /// marks are removed rather than mapped. An empty value leaves the Id unchanged, while
        /// input made only of stripped characters, such as "!!!", sets it to "".
        /// </summary>
        private void OnTenChanged(ChangeEventArgs e)
        {
            string ten = e.Value?.ToString() ?? "";
            if (!string.IsNullOrEmpty(ten))
            {
                // Remove Vietnamese characters and spaces, convert to lowercase
                string cleanName = ten.ToLower()
                    .Replace(" ", "")
                    .Replace("đ", "d")
                    .Replace("ă", "a")
                    .Replace("â", "a")
                    .Replace("ê", "e")
                    .Replace("ô", "o")
                    .Replace("ơ", "o")
                    .Replace("ư", "u");
                
                // Remove any remaining special characters
                cleanName = System.Text.RegularExpressions.Regex.Replace(cleanName, "[^a-z0-9]", "");
                
                model.MonAn.Id = cleanName;
            }
        }

        /// <summary>
        /// The three detail handlers only log the detail's Id; they change no state, and the list
        /// itself is read only at submit time.
        /// </summary>
        private async Task OnChiTietAdded(ChiTietMonAn chiTiet)
        {
            Console.WriteLine($"Đã thêm chi tiết: {chiTiet.Id}");
        }

        private async Task OnChiTietRemoved(ChiTietMonAn chiTiet)
        {
            Console.WriteLine($"Đã xóa chi tiết: {chiTiet.Id}");
        }

        private async Task OnChiTietEdited(ChiTietMonAn chiTiet)
        {
            Console.WriteLine($"Đã sửa chi tiết: {chiTiet.Id}");
        }

        private void GoBack()
        {
            // Leaves without saving; the entered data is not kept.
            Navigation.NavigateTo("/quanlysanpham");
        }

        // Định nghĩa form model
        public class MonAnFormModel
        {
            /// <summary>
            /// Both members are initialized, so the render code can read model.MonAn and
            /// model.DanhSachChiTiet without null checks.
            /// </summary>
            public MonAn MonAn { get; set; } = new MonAn();
            public List<ChiTietMonAn> DanhSachChiTiet { get; set; } = new List<ChiTietMonAn>();
        }
    }
}
