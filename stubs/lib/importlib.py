# Stand-in for the part of Python's importlib module that the editor calls (reload); IronPython's
# standard library is not served here. Written for this project.
import sys

_module_type = type(sys)


def reload(module):
    """Runs the module's source file again into the module and returns the module."""
    if not isinstance(module, _module_type):
        raise TypeError('reload() argument must be a module')
    filename = getattr(module, '__file__', None)
    if not filename:
        raise ImportError('module %s has no source file' % module.__name__)
    # Binary read: text mode needs the encodings package, which is not here.
    with open(filename, 'rb') as f:
        source = f.read().decode('utf-8')
    exec(compile(source, filename, 'exec'), module.__dict__)
    return module
