// Stand-in for PCLStorage: a small working replacement over System.IO.
// LocalStorage is the app's files folder on the device: $DEVICE_DIR/files (DEVICE_DIR defaults to <temp>/2ldk-device).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption { GenerateUniqueName, ReplaceExisting, FailIfExists, OpenIfExists }

    public enum ExistenceCheckResult { NotFound, FileExists, FolderExists }

    public enum FileAccess { Read, ReadAndWrite }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public interface IFolder
    {
        string Path { get; }
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));
        Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));
        Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
        Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IFile
    {
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken));
        Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken));
    }

    public static class FileSystem
    {
        public static IFileSystem Current { get; } = new DeviceFileSystem();

        class DeviceFileSystem : IFileSystem
        {
            public IFolder LocalStorage
            {
                get
                {
                    var device = Environment.GetEnvironmentVariable("DEVICE_DIR") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "2ldk-device");
                    var path = System.IO.Path.Combine(device, "files");
                    Directory.CreateDirectory(path);
                    return new FileSystemFolder(path);
                }
            }
        }
    }

    public class FileSystemFolder : IFolder
    {
        public FileSystemFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        string Target(string desiredName, CreationCollisionOption option, bool exists)
        {
            if (!exists) return desiredName;
            switch (option)
            {
                case CreationCollisionOption.FailIfExists:
                    throw new IOException($"{desiredName} exists in {Path}");
                case CreationCollisionOption.GenerateUniqueName:
                    var n = 2;
                    var name = desiredName;
                    while (File.Exists(System.IO.Path.Combine(Path, name)) || Directory.Exists(System.IO.Path.Combine(Path, name)))
                        name = $"{System.IO.Path.GetFileNameWithoutExtension(desiredName)} ({n++}){System.IO.Path.GetExtension(desiredName)}";
                    return name;
                default:
                    return desiredName;
            }
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            var name = Target(desiredName, option, File.Exists(System.IO.Path.Combine(Path, desiredName)));
            var path = System.IO.Path.Combine(Path, name);
            if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(path)) File.WriteAllBytes(path, Array.Empty<byte>());
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }

        public Task<IList<IFile>> GetFilesAsync(CancellationToken cancellationToken = default(CancellationToken))
            => Task.FromResult<IList<IFile>>(Directory.GetFiles(Path).OrderBy(p => p).Select(p => (IFile)new FileSystemFile(p)).ToList());

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            var name = Target(desiredName, option, Directory.Exists(System.IO.Path.Combine(Path, desiredName)));
            var path = System.IO.Path.Combine(Path, name);
            if (option == CreationCollisionOption.ReplaceExisting && Directory.Exists(path)) Directory.Delete(path, true);
            Directory.CreateDirectory(path);
            return Task.FromResult<IFolder>(new FileSystemFolder(path));
        }

        public Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, name);
            if (!Directory.Exists(path)) throw new DirectoryNotFoundException(path);
            return Task.FromResult<IFolder>(new FileSystemFolder(path));
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            var path = System.IO.Path.Combine(Path, name);
            return Task.FromResult(File.Exists(path) ? ExistenceCheckResult.FileExists
                : Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound);
        }
    }

    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken))
            => Task.FromResult<Stream>(fileAccess == FileAccess.Read
                ? File.OpenRead(Path)
                : new FileStream(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));

        public Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!File.Exists(Path)) throw new FileNotFoundException(Path);
            File.Delete(Path);
            return Task.CompletedTask;
        }
    }

    public static class FileExtensions
    {
        public static async Task<string> ReadAllTextAsync(this IFile file)
        {
            using (var stream = await file.OpenAsync(FileAccess.Read))
            using (var reader = new StreamReader(stream))
            {
                return await reader.ReadToEndAsync();
            }
        }

        public static async Task WriteAllTextAsync(this IFile file, string contents)
        {
            using (var stream = await file.OpenAsync(FileAccess.ReadAndWrite))
            {
                stream.SetLength(0);
                var bytes = Encoding.UTF8.GetBytes(contents);
                await stream.WriteAsync(bytes, 0, bytes.Length);
            }
        }
    }
}
